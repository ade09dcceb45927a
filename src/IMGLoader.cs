using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a player's avatar in an Image. An avatar name is a sprite under LudoAvatarIcons in
/// Resources; a web address is downloaded, with the preloader shown meanwhile.
/// </summary>
public class IMGLoader : MonoBehaviour
{
    public Image icon;

    [SerializeField]
    Image preloader;

    public void SetprofileImg(string avatar)
    {
        StopAllCoroutines();
        if (avatar.StartsWith("http"))
        {
            StartCoroutine(Load(avatar));
        }
        else
        {
            icon.sprite = Resources.Load<Sprite>("LudoAvatarIcons/" + avatar);
        }
    }

    public void ShowPreLoader(bool show)
    {
        preloader.enabled = show;
    }

    /// <summary>
    /// A failed download leaves the current sprite in place.
    /// </summary>
    IEnumerator Load(string url)
    {
        ShowPreLoader(true);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D image = www.texture;
            icon.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
        }
        ShowPreLoader(false);
    }
}
