using UnityEngine;

/// <summary>
/// Component type of BtnManager.btnSequences, which is only ever killed.
/// </summary>
public class Sequences : MonoBehaviour
{
}
