/*
 * Shows an avatar picture in a RawImage. It takes the texture from the shared UITextureCache when
 * that holds the URL, and otherwise fetches the URL in a coroutine, showing a default image while
 * it waits or when the fetch fails. LoadAvatar records the avatar info and whether the thumbnail
 * or the full URL is wanted. OnEnable replays that choice, so a fetch that was skipped or stopped
 * while the object was inactive starts again when it is shown. The `_www` field holds the current
 * fetch so that the next fetch, or OnDisable, can dispose it.
 */
using System.Collections;
using ELVONO.UI.Config;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.UI.Core;
using Component = UnityEngine.Component;

namespace ELVONO.UI.Components
{
    public class UIAvatar : UIComponent
    {
        [SerializeField] protected Image backgroundImage;
        [SerializeField] protected Image maskImage;
        [SerializeField] protected Image borderImage;
        [SerializeField] protected RawImage avatarImage;

        /// <summary>
        /// Remembers which URL LoadAvatar chose, so that OnEnable reloads the same one.
        /// </summary>
        private bool _isThumb;
        /// <summary>
        /// The info from the last LoadAvatar call. It is compared against the next call and read by
        /// OnEnable.
        /// </summary>
        private ELVONOAvatarInfo _avatarInfo;
        private WWW _www;

        public void UpdateConfiguration(UIAvatarConfig config)
        {
            if (!string.IsNullOrEmpty(config.borderImageConfig.source))
            {
                borderImage.sprite = Utils.LoadSprite(config.borderImageConfig.source);
            }

            borderImage.color = config.borderImageConfig.color;
        }

        public void LoadAvatar(ELVONOAvatarInfo avatarInfo, bool isThumb = false)
        {
            _isThumb = isThumb;

            if (isThumb)
            {
                if (avatarInfo != null && !string.IsNullOrEmpty(avatarInfo.AvatarThumbUrl))
                {
                    // False when the same URL was asked for last time. Calling again with URL "a"
                    // after "a" does not restart a fetch that is still running.
                    var shouldLoad = _avatarInfo == null ||
                                      !avatarInfo.AvatarThumbUrl.Equals(_avatarInfo.AvatarThumbUrl);
                    if (UITextureCache.SharedTextureCache().ContainsTexture(avatarInfo.AvatarThumbUrl))
                    {
                        // A cache hit is applied at once, even while the object is inactive.
                        avatarImage.texture =
                            UITextureCache.SharedTextureCache().GetCachedTexture(avatarInfo.AvatarThumbUrl);
                    }
                    else if (isActiveAndEnabled && shouldLoad)
                    {
                        // Shows the default image during the fetch. StopAllCoroutines cancels a
                        // fetch for an earlier URL so its result cannot overwrite this one.
                        Reset();
                        StopAllCoroutines();
                        StartCoroutine(LoadTexture(avatarInfo.AvatarThumbUrl));
                    }

                }
                else
                {
                    // A null info or an empty thumbnail URL shows the default image.
                    Reset();
                }

            }
            else
            {
                if (avatarInfo != null && !string.IsNullOrEmpty(avatarInfo.AvatarUrl))
                {
                    // Same check as for thumbnails, but on the full URL.
                    var shouldLoad = _avatarInfo == null || !avatarInfo.AvatarUrl.Equals(_avatarInfo.AvatarUrl);
                    if (UITextureCache.SharedTextureCache().ContainsTexture(avatarInfo.AvatarUrl))
                    {
                        avatarImage.texture = UITextureCache.SharedTextureCache().GetCachedTexture(avatarInfo.AvatarUrl);
                    }
                    else if (isActiveAndEnabled && shouldLoad)
                    {
                        Reset();
                        StopAllCoroutines();
                        StartCoroutine(LoadTexture(avatarInfo.AvatarUrl));
                    }
                }
                else
                {
                    // A null info or an empty full URL shows the default image.
                    Reset();
                }
            }

            // Stored even when an inactive object skipped the fetch, so OnEnable can start it.
            _avatarInfo = avatarInfo;
        }

        public Image GetBorderImage()
        {
            return backgroundImage;
        }

        public void Reset()
        {
            avatarImage.texture = Utils.LoadSprite("defaultAvatar").texture;
        }

        private IEnumerator LoadTexture(string url)
        {
            // A stopped fetch never reaches its own Dispose, so the next one disposes it.
            _www?.Dispose();
            // Kept in the field as well as the local, so OnDisable can dispose it if the coroutine
            // is stopped at the yield below.
            var www = _www = new WWW(url);
            // Waits until the request finishes, with or without an error.
            yield return www;

            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                avatarImage.texture = www.texture;
                // Caches under the requested URL, so a later LoadAvatar or OnEnable for the same
                // URL skips the fetch.
                UITextureCache.SharedTextureCache().SetCachedTexture(url, www.texture);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                // On an error the default image replaces whatever was shown.
                Reset();
            }

            www.Dispose();
        }

        void Start()
        {
            // applyConfig is cleared by an enclosing UIComponent's Awake, so only the outermost
            // component applies UIConfig.avatarConfig.
            if (applyConfig)
            {
                UpdateConfiguration(UIConfig.avatarConfig);
            }
        }

        void OnEnable()
        {
            // Does nothing until LoadAvatar has run once. Unlike LoadAvatar, it re-fetches on
            // every enable when the URL is not cached.
            if (_avatarInfo != null)
            {
                StopAllCoroutines();

                if (_isThumb)
                {
                    if (UITextureCache.SharedTextureCache().GetCachedTexture(_avatarInfo.AvatarThumbUrl) != null)
                    {
                        avatarImage.texture =
                            UITextureCache.SharedTextureCache().GetCachedTexture(_avatarInfo.AvatarThumbUrl);
                    }
                    else
                    {
                        StartCoroutine(LoadTexture(_avatarInfo.AvatarThumbUrl));
                    }
                }
                else
                {
                    if (UITextureCache.SharedTextureCache().GetCachedTexture(_avatarInfo.AvatarUrl) != null)
                    {
                        avatarImage.texture = UITextureCache.SharedTextureCache().GetCachedTexture(_avatarInfo.AvatarUrl);
                    }
                    else
                    {
                        StartCoroutine(LoadTexture(_avatarInfo.AvatarUrl));
                    }
                }
            }
        }

        void OnDisable()
        {
            StopAllCoroutines();
            // Disposes a fetch that StopAllCoroutines cut off before it could dispose itself.
            _www?.Dispose();
        }
    }
}
