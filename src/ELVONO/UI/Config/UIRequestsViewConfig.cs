/*
 * Configures the friend requests screen: a background, title and count texts for received and sent
 * requests, and one cell configuration for each of the two request kinds. The constructor creates
 * all seven parts. LoadConfigration copies settings into each part whose key appears in the JSON
 * object. Missing keys keep constructed defaults, and a null object changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIRequestsViewConfig
    {
        public UIImageConfig backgroundImage;
        public UITextConfig requestsReceivedTitle;
        /// <summary>
        /// Title and count are separate text settings, so the label and its count can be styled
        /// independently.
        /// </summary>
        public UITextConfig requestsReceivedCount;
        public UITextConfig requestsSentTitle;
        public UITextConfig requestsSentCount;
        /// <summary>
        /// Received and sent cells use different configuration types, so different loaders read
        /// their JSON objects.
        /// </summary>
        public UIRequestReceivedCellConfig requestReceivedCell;
        public UIRequestSentCellConfig requestSentCell;

        public UIRequestsViewConfig()
        {
            backgroundImage = new UIImageConfig();
            requestsReceivedTitle = new UITextConfig();
            requestsReceivedCount = new UITextConfig();
            requestsSentTitle = new UITextConfig();
            requestsSentCount = new UITextConfig();
            requestReceivedCell = new UIRequestReceivedCellConfig();
            requestSentCell = new UIRequestSentCellConfig();
        }

        /// <summary>
        /// Loads in declaration order: background, received texts, sent texts, then the two cell
        /// types.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if(jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("requestsReceivedTitle"))
                {
                    requestsReceivedTitle.LoadConfigration(jsonClass["requestsReceivedTitle"].AsObject);
                }

                if (jsonClass.HasKey("requestsReceivedCount"))
                {
                    requestsReceivedCount.LoadConfigration(jsonClass["requestsReceivedCount"].AsObject);
                }

                if (jsonClass.HasKey("requestsSentTitle"))
                {
                    requestsSentTitle.LoadConfigration(jsonClass["requestsSentTitle"].AsObject);
                }

                if (jsonClass.HasKey("requestsSentCount"))
                {
                    requestsSentCount.LoadConfigration(jsonClass["requestsSentCount"].AsObject);
                }

                if (jsonClass.HasKey("requestReceivedCell"))
                {
                    requestReceivedCell.LoadConfigration(jsonClass["requestReceivedCell"].AsObject);
                }

                if (jsonClass.HasKey("requestSentCell"))
                {
                    requestSentCell.LoadConfigration(jsonClass["requestSentCell"].AsObject);
                }
            }
        }
    }
}
