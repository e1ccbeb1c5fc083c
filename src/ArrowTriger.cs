using UnityEngine;

/// <summary>
/// The trigger of a guide arrow. The loader keeps one; nothing in it is used yet.
/// </summary>
public class ArrowTriger : MonoBehaviour
{
}
