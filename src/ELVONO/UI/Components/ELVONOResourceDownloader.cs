using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

namespace ELVONO.UI.Components
{
    public class ELVONOResourceDownloader : MonoBehaviour
    {
        /// <summary>
        /// Raised with the job id only after a fetch succeeds (and after the file write when
        /// saveToLocal is set). It is not raised when every attempt fails.
        /// </summary>
        public static Action<string> OnCompleteDownload;

        static Queue<Job> _downloadQueue = new Queue<Job>();
        /// <summary>
        /// An id stays here from enqueue until ProcessJob ends, including while its job is running,
        /// so the id cannot be queued again during that time.
        /// </summary>
        static Dictionary<string, Job> _downloadlookup   = new Dictionary<string, Job>();

        /// <summary>
        /// If this runs while a job is processing, that job still finishes, and its final Remove
        /// finds nothing to remove.
        /// </summary>
        public static void ClearQueue()
        {
            _downloadQueue.Clear ();
            _downloadlookup.Clear ();
        }

        public static void Download(string id, string path)
        {
            Job job = new Job(id, path, false, 0);
            // A repeated id keeps the first job; the new path and options are dropped.
            if (!_downloadlookup.ContainsKey(id)) {
                _downloadlookup.Add(id, job);
                _downloadQueue.Enqueue(job);
            }
        }

        public static void Download(string id, string path, bool saveToLocal, int downloadRetries)
        {
			Job job = new Job(id, path, saveToLocal, downloadRetries);
            if (!_downloadlookup.ContainsKey(id)) {
                _downloadlookup.Add(id, job);
                _downloadQueue.Enqueue(job);
            }            
        }

        public static void Download(string id, string path, int downloadRetries)
        {
            Download (id, path, false, downloadRetries);
        }

        public static void Download(string id, string path, bool saveToLocal)
        {
            Download (id, path, saveToLocal, 0);
        }

        public sealed class Job
        {
            public Job(string id, string path, bool saveToLocal, int downloadRetries)
            {
                this.id = id;
                this.path = path;
                this.saveToLocal = saveToLocal;
                if (downloadRetries != 0)
                {
                    this.downloadRetries = downloadRetries;
                }
                else
                {
                    this.downloadRetries = 0;
                }
            }

            public string id { get; set; }
            public string path { get; set; }
            public bool saveToLocal { get; set; }
            public int downloadRetries { get; set; }
        }

		static bool _IsActive;
		static bool _IsPaused;
		/// <summary>
		/// This is true only while jobs are still queued. The running job has already been
		/// dequeued, so the flag can be false while the last download is in flight.
		/// </summary>
		public static bool IsActive {
			get {
				return _IsActive;
			}
		}

		void Awake () {
			_IsActive = false;
			_jobIsProcessing = false;
			downloadDirectory = Utils.GetDownloadDirectoryPath ();
		}

		/// <summary>
		/// ProcessJob sets _jobIsProcessing before its first yield, so later ticks return early and
		/// at most one coroutine runs at a time.
		/// </summary>
		void FixedUpdate () {
			if (_IsPaused) {
				_IsActive = false;
				return;
			}
			if (_downloadQueue.Count == 0) {
				_IsActive = false;
				return;
			}
			_IsActive = true;
			if (_jobIsProcessing) {
				return;
			}
			if (Internet.isConnected ()) {
				StartCoroutine(ProcessJob());
			}
		}

		void OnApplicationPause(bool isPaused) {
			_IsPaused = isPaused;
		}

		static string downloadDirectory;

        static bool _jobIsProcessing;
		static IEnumerator ProcessJob()
		{
			_jobIsProcessing = true;
			Job job = _downloadQueue.Dequeue();
			yield return null;

			if (job != null)
			{
				// The loop makes downloadRetries + 1 attempts; with downloadRetries = 2, i takes
				// 0, 1 and 2, giving three requests.
				for (int i = 0; i <= job.downloadRetries; i++)
				{
					WWW www = new WWW(job.path);
					yield return www;

					if (www.error != null)
					{
                        Debug.LogError("ResourceDownload Error: " + www.url + " : " + www.error);
                        www.Dispose();
                    }
					else
					{
                        if (job.saveToLocal)
                        {
                            byte[] buffer = www.bytes;
                            if (!Directory.Exists(downloadDirectory))
                            {
                                Directory.CreateDirectory(downloadDirectory);
                            }
                            // The name comes from the URL with "%20" turned into spaces, so
                            // ".../my%20pic.png" is saved as "my pic.png"; WriteAllBytes
                            // overwrites an existing file with that name.
                            string fileName = Path.GetFileNameWithoutExtension(www.url.Replace("%20", " "));
                            string extension = Path.GetExtension(www.url);                         
                            string filePath = Path.Combine(downloadDirectory, fileName + extension);

                            File.WriteAllBytes(filePath.Replace("%20", " "), buffer);
                        }
                       

						if (OnCompleteDownload != null) {
							OnCompleteDownload(job.id);
						}

						_jobIsProcessing = false;
                        www.Dispose();
                        www = null;
						break;
					}
				}
				// This is reset even after all attempts fail, so FixedUpdate can start the next
				// job.
				_jobIsProcessing = false;
			}
			_downloadlookup.Remove(job.id);
		}
    }
}
