/*
 * Fills the Facebook challenge list with one slot per PlayFab friend each time the panel is
 * enabled. It asks PlayFabManager for friends if its cached list is empty and requests online
 * status. It then clones or hides FBFriendSlotUI children to match the friend count, gives each
 * visible slot its friend's data, and shows a "no friends" indicator when the list is empty. The
 * steps in OnEnable run in that order because slot data is written by child index, after the slot
 * count has been set.
 */
using PlayFab.ClientModels;
using UnityEngine;

public class FBChallengeSlotController : MonoBehaviour {
    [SerializeField]
    private Transform m_SlotRoot;

    [SerializeField]
    private GameObject m_NoFacebookFriendsIndicator;

    private FBFriendSlotUI[] m_FriendSlots;

	// Use this for initialization
	void Awake () {
        // Starts empty, so the array is never null before the first refresh.
        m_FriendSlots = new FBFriendSlotUI[0];
    }
	
	void Start () {

    }

    private void OnEnable()
    {
        // The list is only fetched when empty. The slot count below is computed from _friends as
        // it stands right after this call.
        if (PlayFabManager._friends.Count < 1)
        {
            PlayFabManager.GetFriendsList(null);
        }

        PlayFabManager.instance.GetOnlineFacebookFriends();

        SetCorrectSlotCount();
        UpdateSlotInfo();

        UpdateFriendIndicator();
    }

    private void RefreshSlotCount()
    {
        // Passing true includes inactive slots, so slots hidden by an earlier pass still count.
        m_FriendSlots = gameObject.GetComponentsInChildren<FBFriendSlotUI>(true);
    }

    private void SetCorrectSlotCount()
    {
        RefreshSlotCount();

        int friendCount = PlayFabManager._friends.Count;
        if(m_FriendSlots.Length < friendCount)
        {
            // Needs at least one existing slot to clone as the template. Example: 3 slots and 5
            // friends create 2 clones.
            GameObject baseSlot = m_FriendSlots[0].gameObject;
            for(int i = m_FriendSlots.Length; i < friendCount; i++)
            {
                GameObject newSlot = Instantiate(baseSlot);
                // Setting parent keeps the world scale, so localScale is reset afterwards to match
                // the existing slots.
                newSlot.transform.parent = m_SlotRoot;
                newSlot.transform.localScale = Vector3.one;
            }
        }

        // Children beyond the friend count are hidden, not destroyed, so they can be reused next
        // time. Example: 5 children and 2 friends hide children 2 to 4.
        for (int i = 0; i < m_SlotRoot.transform.childCount; i++)
        {
            if (i < friendCount)
            {
                m_SlotRoot.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                m_SlotRoot.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void UpdateSlotInfo()
    {
        for(int i = 0; i < PlayFabManager._friends.Count; i++)
        {
            // Friend i goes to child i of the slot root, so the order of children follows
            // _friends.
            Transform slot = m_SlotRoot.GetChild(i);

            if (slot!=null)
            {
                slot.GetComponent<FBFriendSlotUI>().PopulateFriendData(PlayFabManager._friends[i]);
            }
        }

    }

    private void UpdateFriendIndicator()
    {
        if (m_NoFacebookFriendsIndicator == null)
        {
            return;
        }

        bool indicatorActive = false;
        if (PlayFabManager._friends.Count < 1)
        {
            indicatorActive = true;
        }
        // The indicator shows only when the friend list is empty; it is optional and skipped if
        // not assigned.
        m_NoFacebookFriendsIndicator.SetActive(indicatorActive);
    }

    /// <summary>
    /// Always trigger a facebook invite friend depending on login status
    /// </summary>
    public void InviteFriends()
    {
        // A press while logged out only starts the login; a further press is needed to send
        // invites.
        if (!FacebookController.Instance.IsLoggedIn)
        {
            FacebookController.Instance.Login();
        }
        else
        {
            FacebookController.Instance.InviteFriend();
        }
    }

}
