using UnityEngine;

/// <summary>
/// The secrets' data, kept by GST_DataManager.
/// </summary>
public class GST_DataSecret : MonoBehaviour
{
}
