using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets this asset be created from Unity's Create menu under ScriptableObjects/Amounts.
/// </summary>
[CreateAssetMenu(fileName = "AmountData", menuName = "ScriptableObjects/Amounts", order = 2)]
public class StageAmounts : ScriptableObject
{
    #region         PUBLIC_VARS

    public int[] winAmount; // Sets total amount wanted to win coins

    #endregion
}
