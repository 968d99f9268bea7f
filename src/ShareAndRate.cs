/*
 * Opens a fixed web page for each of three social buttons through Application.OpenURL.
 */
using UnityEngine;

public class ShareAndRate : MonoBehaviour
{
    public void LikeOnFB()
    {
        Application.OpenURL("https://www.facebook.com/examplegame");
    }

    public void Instagramm()
    {
        Application.OpenURL("https://www.instagram.com/examplegame");
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/examplegame");
    }
}
