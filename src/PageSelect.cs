using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pages of a paged list: maxPage pages, nowPage the one shown (from 0). PagePoint1 shows them as dots.
/// Each frame nowPage follows the list's scroll position: the page nearest its scrollbar's value.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public int maxPage;
    public int nowPage;
    public Scrollbar scrollbar;

    void Update()
    {
        nowPage = Mathf.FloorToInt(scrollbar.value * (maxPage - 1) + 0.5f);
    }
}
