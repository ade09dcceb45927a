using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.Playing
{
    /// <summary>
    /// Shows a seat's avatar. The server's profileURL is either an avatar name, a sprite under
    /// LudoAvatarIcons in Resources, or a web address that is downloaded.
    /// </summary>
    public class ImageLoader : MonoBehaviour
    {
        public Image profileImage;

        public void SetprofileImg(string profileURL)
        {
            StopAllCoroutines();
            if (profileURL.StartsWith("http"))
            {
                StartCoroutine(Load(profileURL));
            }
            else
            {
                profileImage.sprite = Resources.Load<Sprite>("LudoAvatarIcons/" + profileURL);
            }
        }

        /// <summary>
        /// A failed download leaves the current sprite in place.
        /// </summary>
        IEnumerator Load(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null)
            {
                Texture2D image = www.texture;
                profileImage.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            }
        }
    }
}
