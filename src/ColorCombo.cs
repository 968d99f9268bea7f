/*
 * Holds three colours set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class ColorCombo : MonoBehaviour
{
    public Color color1;
    public Color color2;
    public Color color3;
}
