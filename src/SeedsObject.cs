/*
 * Survives scene loads, preloads three Seeds in-app messages at start and wires their click and
 * dismiss events. Clicking either star offer sets RestoreNum to 1, which makes the purchaser
 * handle the next purchase as new rather than restored, and then buys the 500-stars product.
 * Dismissing the tournament message opens the star shop of the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SeedsObject : MonoBehaviour {

    public static SeedsObject instance;

    public SeedsObject(){
        instance = this;
    }

	void Awake (){
		DontDestroyOnLoad (this.gameObject);
	}

	void Start () {

        Seeds.Instance.RequestInAppMessage("500-stars-tournament");
        Seeds.Instance.RequestInAppMessage("5000-stars");
		Seeds.Instance.RequestInAppMessage("social-sharing");

        Seeds.Instance.OnInAppMessageClicked += (messageId) =>
        {
            if (messageId == "5000-stars"){
                PlayerPrefs.SetInt("RestoreNum", 1);
                Purchaser.instance.BuyProductID("com.gm.500stars");
            } else if (messageId == "500-stars-tournament"){
                PlayerPrefs.SetInt("RestoreNum", 1);
                Purchaser.instance.BuyProductID("com.gm.500stars");
            } 
        };

        Seeds.Instance.OnInAppMessageDismissed += (messageId) =>
        {
            if (messageId == "500-stars-tournament")
            {
				// Scenes other than these three do nothing on dismissal.
				switch (SceneManager.GetActiveScene().name) {
				case "MainMenu":
					MainMenu.Instance.StarShop (true);
					break;

				case "Map":
					MapCanvasGUI.Instance.StarShop (true);
					break;

				case "SingleMatchMode":
					GameController.Instance.StarShop (true);
					break;

				}


            }
        };




	}
}
