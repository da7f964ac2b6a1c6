/*
 * Keeps the first select canvas alive across scene loads and sends its cancel to ElvonoChallenge.
 */
using UnityEngine;
public class ElvonoSelectCanvas : MonoBehaviour
{
    void Awake()
    {
        ElvonoSelectCanvas[] objs = FindObjectsOfType<ElvonoSelectCanvas>();
        if (objs.Length > 1)
        {
            DestroyImmediate(gameObject);
        }
    }
    
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    public void CancelSelection()
    {
        ElvonoChallenge.Instance.SelectChallengeCancelled();
    }

}
