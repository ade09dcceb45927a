/*
 * Shows a profile image on the Image attached to the same object, from a given sprite, a named
 * avatar in Resources, or a URL. A URL load runs a coroutine that turns on a spinner, which Update
 * rotates while it is enabled. The coroutine repeats the download until one succeeds, then builds
 * a sprite from the texture and keeps it in MyProfielPic. On the object named profilePICDashboard
 * it also caches the sprite in GameManager. A second coroutine hides the spinner after ten seconds
 * in any case, and disabling the object stops both coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class ProfilePictureLoader : MonoBehaviour
    {
        /// <summary>
        /// With several loaders in a scene this holds only the last one to wake, so
        /// ProfileController reaches its loader through GetComponent instead.
        /// </summary>
        public static ProfilePictureLoader Inst;

        [SerializeField]
        public Image icon;

        [SerializeField]
        Image preloader;

        Sprite DefaultImage;
        
        RectTransform _rectLoader;

        internal bool isLoaded = false;

        public Sprite MyProfielPic;

        private void Awake()
        {
            Inst = this;
            // Replaces any inspector value with the Image on this same object.
            icon = GetComponent<Image>();
            _rectLoader = preloader.GetComponent<RectTransform>();
        }

        void ShowPreLoader(bool show) { preloader.enabled = show; }

        internal void LoadIMG(Sprite sprite)
        {
            icon.sprite = sprite;
            ShowPreLoader(false);
        }
        internal void LoadIMG(string url)
        {
            Debug.LogError("<Color=cyan>Load Image>>>>>></Color>"+name);
            StartCoroutine(Load(url));
        }

        public void SetprofileImg(string avatarName)
        {
            Debug.Log(avatarName);
            // Resources.Load returns null when no sprite of that name exists under
            // LudoAvatarIcons.
            icon.sprite = Resources.Load<Sprite>("LudoAvatarIcons/" + avatarName);
        }


        private void OnDisable()
        {
            StopAllCoroutines();
        }




        IEnumerator Load(string url)
        {
            StartCoroutine(CloseLoader());
            ShowPreLoader(true);

            WWW www;
            // Sends the same request again, with no delay, until one finishes without error, so
            // the code after the loop runs only once a download has succeeded.
            do
            {
                www = new WWW(url);
                yield return www;

            } while (www.error != null);


            // After the loop the error is always null, so the else branch is reached only when no
            // texture was produced.
            if (www.texture != null && www.error == null)
            {
                ShowPreLoader(false);
                isLoaded = true;
                Texture2D image = www.texture;
                www.LoadImageIntoTexture(image);
                // The sprite covers the whole texture and is pivoted at its centre.
                var rect = new Rect(0, 0, image.width, image.height);
                icon.sprite = Sprite.Create(image, rect, new Vector2(0.5f, 0.5f));

                MyProfielPic = icon.sprite;
        
                    if (name.Equals("profilePICDashboard"))
                    {
                        GameManager.Inst.MyProfielPic = icon.sprite;
                    }
            }
            else
            {
                ShowPreLoader(false);
            }
        }

        IEnumerator CloseLoader()
        {
            // Hides the spinner after ten seconds even if the download is still retrying.
            yield return new WaitForSeconds(10);
            ShowPreLoader(false);
        }

        private void Update()
        {
            if (!preloader.enabled) return;

            // Turns the spinner 2 degrees clockwise each frame, so its speed follows the frame
            // rate.
            _rectLoader.Rotate(Vector3.forward, -2f);
        }
    }
}
