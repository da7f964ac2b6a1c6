/*
 * Shows one sticker image, read from a local download directory. If the file is missing, it asks
 * ELVONOResourceDownloader for it, then loads it when OnCompleteDownload reports the sticker's id.
 * The image is kept hidden and a spinner is shown until the file is in the texture. Missing image
 * lists, a null sticker or an unreadable file show a default sticker. The isLoaded and
 * loadOnEnable flags let a load that was skipped or stopped while the object was inactive resume
 * in OnEnable.
 */
using System;
using System.Collections;
using System.IO;
using ELVONO.Models;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UISticker : UIComponent
    {
        [SerializeField] private RawImage stickerImage;
        [SerializeField] private Button stickerButton;
        [SerializeField] private UISpinner spinner;

        public Action<UISticker, IFIZZSticker> onClick;

        private IFIZZSticker sticker;

        private Texture2D stickerTexture;

        private bool isHD;

        /// <summary>
        /// Only the LoadImage coroutine is tracked. StopCoroutines stops just this one.
        /// </summary>
        private IEnumerator loadCoroutine;

        /// <summary>
        /// Set once either the sticker texture or the default image is shown. SetData then skips
        /// reloading the same id.
        /// </summary>
        private bool isLoaded;

        private bool loadOnEnable;

        private void OnEnable()
        {
            if (stickerButton != null)
            {
                stickerButton.onClick.AddListener(OnStickerPressed);
            }

            ELVONOResourceDownloader.OnCompleteDownload += OnCompleteDownload;

            // Resumes a load that was put off because the file existed while the object was
            // inactive, or that OnDisable cut off while it was pending.
            if (!isLoaded && loadOnEnable)
            {
                loadOnEnable = false;
                SetData(sticker, isHD);
            }
        }

        private void OnDisable()
        {
            if (stickerButton != null)
            {
                stickerButton.onClick.RemoveListener(OnStickerPressed);
            }

            ELVONOResourceDownloader.OnCompleteDownload -= OnCompleteDownload;
            // A sticker that was set but not yet shown is marked for loading again on the next
            // enable.
            loadOnEnable = sticker != null && !isLoaded;

            spinner.HideSpinner();

            StopCoroutines();
        }

        public void SetData(IFIZZSticker data, bool showHD)
        {
            // A load still running for the previous sticker must not write into the shared texture.
            StopCoroutines();

            if (data == null)
            {
                sticker = null;
                LoadDefaultSticker();
                return;
            }

            // The same id that is already loaded is a no-op. The same id that is still loading
            // starts again.
            if (sticker != null && sticker.StickerId.Equals(data.StickerId) && isLoaded)
            {
                return;
            }

            isHD = showHD;
            sticker = data;

            isLoaded = false;

            LoadSticker();
        }

        private void LoadSticker()
        {
            // Both lists must be non-empty, even though only one of them is used below.
            if (sticker.SDImages.Count < 1 || sticker.HDImages.Count < 1)
            {
                LoadDefaultSticker();
                return;
            }

            if (stickerTexture == null)
            {
                // Created once and reused for every sticker. LoadImageIntoTexture resizes it to
                // the image.
                stickerTexture = new Texture2D(2, 2);
            }

            // Hides the previous sticker until the new one is loaded.
            SetStickerAlpha(0f);

            var imageUrl = isHD ? sticker.HDImages[0] : sticker.SDImages[0];
            // Keeps the part after the last '/'. "x/y/abc.png" gives "abc.png". With no '/',
            // LastIndexOf returns -1, so the whole string is kept.
            var filename = imageUrl.Substring(imageUrl.LastIndexOf('/') + 1);
            var filepath = Path.Combine(Utils.GetDownloadDirectoryPath(), filename);
            var fileExists = File.Exists(filepath);

            if (!fileExists)
            {
                // Completion is reported by StickerId and handled by OnCompleteDownload, which
                // runs LoadSticker again once the file exists.
                ELVONOResourceDownloader.Download(sticker.StickerId, imageUrl, true, 1);
                spinner.ShowSpinner();
            }
            else if (isActiveAndEnabled && fileExists)
            {
                loadCoroutine = LoadImage(filepath, filename);
                StartCoroutine(loadCoroutine);
            }
            else if (!isActiveAndEnabled && fileExists)
            {
                // A coroutine cannot start on an inactive object, so the load waits for OnEnable.
                loadOnEnable = true;
            }
        }

        private void LoadDefaultSticker()
        {
            isLoaded = true;
            spinner.HideSpinner();
            SetStickerAlpha(1f);
            stickerImage.texture = Utils.LoadSprite("defaultSticker").texture;
        }

        private void OnStickerPressed()
        {
            if (onClick != null)
            {
                onClick(this, sticker);
            }
        }

        private void StopCoroutines()
        {
            if (loadCoroutine != null)
            {
                StopCoroutine(loadCoroutine);
            }
        }

        private IEnumerator LoadImage(string filePath, string filename)
        {
            // Reads the local file through WWW by using a file URL.
            var www = new WWW("file://" + filePath);
            spinner.ShowSpinner();

            yield return www;

            if (www.isDone && String.IsNullOrEmpty(www.error))
            {
                spinner.HideSpinner();
                SetStickerAlpha(1f);
                www.LoadImageIntoTexture(stickerTexture);
                stickerImage.texture = stickerTexture;
                isLoaded = true;
            }
            else
            {
                // A file that cannot be read shows the default sticker.
                LoadDefaultSticker();
            }

            www.Dispose();
            www = null;
        }

        private void SetStickerAlpha(float alpha)
        {
            var color = Color.white;
            color.a = alpha;
            stickerImage.color = color;
        }

        private void OnCompleteDownload(string id)
        {
            // Ignores downloads for other ids, including those for a sticker this view no longer
            // shows.
            if (sticker != null && sticker.StickerId.Equals(id))
            {
                LoadSticker();
            }
        }
    }
}
