using UnityEngine;

/// <summary>
/// The pages of a paged list: maxPage pages, nowPage the one shown (from 0). PagePoint1 shows them as dots.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public int maxPage;
    public int nowPage;
}
