/*
 * Shows a sticker pack's title image as a selectable tile. It works like UISticker: it reads the
 * image from the download directory or requests a download and reloads when
 * ELVONOResourceDownloader reports the pack's ItemId. The image is hidden at alpha 0 until the
 * file is in the texture. OnDisable uses that alpha to decide whether OnEnable must load again.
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
    public class UIStickerPack : UIComponent
    {
        public Action<UIStickerPack, IFIZZStickerPackItem> onClick;

        [SerializeField] private RawImage packImage;
        [SerializeField] private UISpinner spinner;

        private IFIZZStickerPackItem stickerPack;

        /// <summary>
        /// Created once in SetData and reused for every pack.
        /// </summary>
        private Texture2D stickerPackTexture;

        private bool loadOnEnable;

        private void OnEnable()
        {
            transform.GetComponent<Button>().onClick.AddListener(OnPackPressed);
            ELVONOResourceDownloader.OnCompleteDownload += OnCompleteDownload;

            // Resumes a load that was put off because the file existed while the tile was inactive,
            // or that OnDisable cut off while it was pending.
            if (loadOnEnable)
            {
                loadOnEnable = false;
                LoadPack();
            }
        }

        private void OnDisable()
        {
            transform.GetComponent<Button>().onClick.RemoveListener(OnPackPressed);
            ELVONOResourceDownloader.OnCompleteDownload -= OnCompleteDownload;
            // The image stays hidden until it is in the texture, so a hidden one marks a pending load.
            loadOnEnable = stickerPack != null && packImage.color.a < 1f;

            spinner.HideSpinner();
        }

        public void SetData(IFIZZStickerPackItem pack)
        {
            if (stickerPackTexture == null)
            {
                stickerPackTexture = new Texture2D(2, 2);
            }

            stickerPack = pack;

            // A load still running for the previous pack must not write into the shared texture.
            StopAllCoroutines();
            LoadPack();
        }

        public void SetIsSelected(bool selected)
        {
            // A selected tile gets a light grey background, and an unselected one gets white.
            GetComponent<Image>().color = selected
                ? new Color(0.94f, 0.94f, 0.94f, 1f)
                : Color.white;
        }

        private void OnPackPressed()
        {
            if (onClick != null)
            {
                onClick(this, stickerPack);
            }
        }

        private void LoadPack()
        {
            // If either list is empty, the method returns before touching the image, so the
            // previous picture and alpha stay.
            if (stickerPack.SDTitleImages.Count < 1 || stickerPack.HDTitleImages.Count < 1)
            {
                return;
            }

            SetPackAlpha(0f);

            // Always uses the first SD title image.
            var imageUrl = stickerPack.SDTitleImages[0];
            var filename = imageUrl.Substring(imageUrl.LastIndexOf('/') + 1);
            var filepath = Path.Combine(Utils.GetDownloadDirectoryPath(), filename);

            // A coroutine cannot start on an inactive object, so an existing file waits for
            // OnEnable instead.
            if (File.Exists(filepath) && isActiveAndEnabled)
            {
                StartCoroutine(LoadImage(filepath));
            }
            else if (File.Exists(filepath))
            {
                loadOnEnable = true;
            }
            else
            {
                spinner.ShowSpinner();
                // Completion is matched against ItemId in OnCompleteDownload.
                ELVONOResourceDownloader.Download(stickerPack.ItemId, imageUrl, true, 1);
            }
        }

        private IEnumerator LoadImage(string filePath)
        {
            spinner.ShowSpinner();
            var www = new WWW("file://" + filePath);

            yield return www;

            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                SetPackAlpha(1f);
                www.LoadImageIntoTexture(stickerPackTexture);
                packImage.texture = stickerPackTexture;

                spinner.HideSpinner();
            }
            else
            {
                // On failure only the spinner is hidden, and alpha stays 0. OnDisable then treats
                // the load as pending, so the next enable tries again.
                spinner.HideSpinner();
            }

            www.Dispose();
            www = null;
        }

        private void SetPackAlpha(float alpha)
        {
            var color = Color.white;
            color.a = alpha;
            packImage.color = color;
        }

        private void OnCompleteDownload(string id)
        {
            // Ignores downloads for other ids.
            if (stickerPack != null && stickerPack.ItemId.Equals(id))
            {
                LoadPack();
            }
        }
    }
}
