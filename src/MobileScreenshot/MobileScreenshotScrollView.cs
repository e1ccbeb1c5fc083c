/*
 * A looping horizontal carousel that shows ScreenshotData using a small pool of element objects.
 * The page index comes from pageRoot's x position: page i sits at x = -i * pageDistance. Update
 * moves that position toward targetPagePosition, moves pool elements that leave the visible window
 * to the other end, and loads the current page and its neighbours into the matching pool slots.
 * Dragging leaves the position to the ScrollRect, and on release the view snaps to the nearest
 * page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
    public class MobileScreenshotScrollView : MonoBehaviour
    {
        public MobileScreenshotManager           manager;
        public MobileScreenshotElement           elementPrefab;
        public RectTransform                     showPosition;
        public Vector3                           pageLocalPositionVector;
        public RectTransform                     pageRoot;
        /// <summary>
        /// Recomputed each time a target is set so that every page move takes pageMoveDuration
        /// seconds, however far it goes.
        /// </summary>
        public float                             pageMoveSpeed = 800;
        public float                             pageMoveDuration = 1f;
        public float                             targetPagePosition;
        public Transform                         loadingFlag;
        public float                             rotationSpeed;
        public Button                            leftButton;
        public Button                            rightButton;
        public GameObject                        emptyListTip;
        public Text                              pageIndexText;
        public string                            pageIndexFormat;
        public ScrollRect                        pageScrollRect;
        [SerializeField]
        private int                              _currentDataIndex;
        [SerializeField]
        private int                              _targetDataIndex;
        public bool                              onDraging;
        public bool                              setTimeScale = true;
        /// <summary>
        /// Number of pages loaded on each side of the current one. The pool size is twice this plus
        /// one.
        /// </summary>
        public int                               preLoadCountInSidee = 1;
        public int                               preLoadDataLimit = -1;
        public bool                              loop = true;
        /// <summary>
        /// Number of full cycles an index may drift through before ShowPageElement shifts it back
        /// by a whole number of cycles.
        /// </summary>
        public int                               loopClampCount = 5;
        public List<ScreenshotData>              dataList = new List<ScreenshotData>();
        public List<MobileScreenshotElement>     screenshotElementList = new List<MobileScreenshotElement>();

        private float pageDistance
        {
            get
            {
                return elementPrefab.Width;
            }
        }

        public float PagePosition
        {
            get
            {
                pageLocalPositionVector = pageRoot.transform.localPosition;
                return pageLocalPositionVector.x;
            }
            set
            {
                pageLocalPositionVector = pageRoot.transform.localPosition;
                pageLocalPositionVector.x = value;
                pageRoot.transform.localPosition = pageLocalPositionVector;
            }
        }

        public MobileScreenshotElement currentElement
        {
            get
            {
                return Element(CurrentDataIndex);
            }
        }

        public MobileScreenshotElement Element(int index)
        {
            if (screenshotElementList.Count == 0)
            {
                return null;
            }
            return screenshotElementList[RepeatIndex(index, screenshotElementList.Count)];
        }

        /// <summary>
        /// Wraps any index into the range 0 to Count-1 by repeated adding or subtracting. Examples:
        /// (-1,5) gives 4 and (7,5) gives 2. A Count of 0 always gives 0.
        /// </summary>
        public int RepeatIndex(int index, int Count)
        {
            if (Count == 0)
            {
                index = 0;
                return index;
            }
            while (index < 0)
            {
                index += Count;
            }
            while (index >= Count)
            {
                index -= Count;
            }
            return index;
        }

        public ScreenshotData currentData
        {
            get
            {
                return Data(CurrentDataIndex);
            }
        }

        public ScreenshotData Data(int index)
        {
            if (dataList.Count == 0)
            {
                // An empty list gives the shared Empty data instead of throwing.
                return ScreenshotData.Empty;
            }
            return dataList[RepeatIndex(index, dataList.Count)];
        }

        public void Reset()
        {
            gameObject.name = MobileScreenshotManager.GetShortTypeName<MobileScreenshotScrollView>();
        }

        private void Update()
        {
            if (setTimeScale)
            {
                // The time scale is forced to 0 on every frame while this object is active. Hide
                // on the manager is what sets it back.
                TimeManager.scale = 0f;
            }
            FreshPagePosition();
        }

        private void FreshPagePosition()
        {
            if (!onDraging)
            {
                // The position moves with unscaled time, so paging still animates while the game
                // is paused.
                PagePosition = Mathf.MoveTowards(PagePosition, targetPagePosition, pageMoveSpeed * Time.unscaledDeltaTime);
            }
            else
            {
                FreshIndexTextInfo(CurrentDataIndex);
            }

            for (int i = 0; i < screenshotElementList.Count; i++)
            {
                // A pool element more than a quarter page beyond LimitPosition is moved by the
                // width of the whole pool. Example with 3 elements, pageDistance 100 and page 2:
                // an element at local 0 sits at -200 on screen and is moved to local 300, which is
                // page 3.
                while (screenshotElementList[i].Position + PagePosition < -LimitPosition - pageDistance * 0.25f)
                {
                    screenshotElementList[i].Position += pageDistance * screenshotElementList.Count;
                }

                while (screenshotElementList[i].Position + PagePosition > LimitPosition + pageDistance * 0.25f)
                {
                    screenshotElementList[i].Position -= pageDistance * screenshotElementList.Count;
                }
            }

            if (dataList.Count != 0 && currentElement != null)
            {
                // The spinner turns while the current page's sprite has not loaded yet.
                if (currentElement.image.sprite == null || currentElement.data.sprite == null)
                {
                    loadingFlag.localScale = Vector3.one;
                    loadingFlag.Rotate(0f, 0f, rotationSpeed * Time.unscaledDeltaTime, Space.Self);
                }
                else
                {
                    loadingFlag.localScale = Vector3.zero;
                }
            }
            else
            {
                loadingFlag.localScale = Vector3.zero;
            }
            FreshElementDatas(CurrentDataIndex);
        }

        int CurrentDataIndex
        {
            get
            {
                // Reading the index always derives it from the live position, so it also follows a
                // drag.
                _currentDataIndex = CaculatePageIndex(PagePosition);
                return _currentDataIndex;
            }
            set
            {
                // Setting the index jumps straight there. The target is set first, then the
                // position is snapped onto it.
                TargetDataIndex = value;
                _currentDataIndex = value;
                PagePosition = targetPagePosition;
            }
        }

        public int TargetDataIndex
        {
            get
            {
                _targetDataIndex = CaculatePageIndex(targetPagePosition);
                return _targetDataIndex;
            }
            set
            {
                targetPagePosition = -value * pageDistance;
                pageMoveSpeed = Mathf.Abs(targetPagePosition - PagePosition) / pageMoveDuration;
                _targetDataIndex = value;
            }
        }

        public int CaculatePageIndex(float position)
        {
            // Rounds position/pageDistance to the nearest integer and flips the sign. Example with
            // pageDistance 100: -260 truncates to -2, then -250 > -260 moves it to -3, giving page
            // 3. -240 stays at -2, giving page 2.
            int index = (int)(position / pageDistance);
            if (position > 0)
            {
                if (index * pageDistance + pageDistance / 2 < position)
                {
                    index++;
                }
            }
            else if (position < 0)
            {
                if (index * pageDistance - pageDistance / 2 > position)
                {
                    index--;
                }
            }
            return -index;
        }

        public void OnBeginDrag()
        {
            onDraging = true;
            // The target is aligned with the current page, so nothing pulls against the drag when
            // it ends.
            TargetDataIndex = CurrentDataIndex;
        }

        public void OnDrag()
        {
        }

        public void OnEndDrag()
        {
            onDraging = false;
            // On release the target becomes the nearest page, and Update then slides the view onto
            // it.
            TargetDataIndex = CurrentDataIndex;
        }

        public void FreshElementDatas(int targetIndex)
        {
            // The centre page and preLoadCountInSidee pages on each side go into pool slots chosen
            // by the same wrapped index, so each slot's data follows it as it moves.
            screenshotElementList[RepeatIndex(targetIndex, screenshotElementList.Count)].Load(Data(RepeatIndex(targetIndex, dataList.Count)));
            for (int i = 1; i <= preLoadCountInSidee; i++)
            {
                screenshotElementList[RepeatIndex(targetIndex + i, screenshotElementList.Count)].Load(Data(RepeatIndex(targetIndex + i, dataList.Count)));
                screenshotElementList[RepeatIndex(targetIndex - i, screenshotElementList.Count)].Load(Data(RepeatIndex(targetIndex - i, dataList.Count)));
            }
            if (preLoadDataLimit != -1)
            {
                // Pages outside the preload range are disposed only when the limit is at least the
                // pool size and the list is longer than the limit.
                if (preLoadDataLimit >= preLoadCountInSidee * 2 + 1)
                {
                    if (dataList.Count > preLoadDataLimit)
                    {
                        for (int i = 0; i < dataList.Count; i++)
                        {
                            if (!InPreLoadRange(i, targetIndex))
                            {
                                dataList[i].Dispose();
                            }
                        }
                    }
                }
            }
        }

        public void Init()
        {
            if (preLoadDataLimit != -1)
            {
                // Forces the limit to be odd and reduces the side count so the pool fits inside
                // it. Example: a limit of 4 with side 2 gives side 1 and limit 5.
                if (2 * preLoadCountInSidee + 1 > preLoadDataLimit)
                {
                    preLoadCountInSidee = (preLoadDataLimit - 1) / 2;
                    preLoadDataLimit = ((preLoadDataLimit / 2) * 2) + 1;
                }
                else
                {
                    preLoadDataLimit = ((preLoadDataLimit / 2) * 2) + 1;
                }
            }
            if (screenshotElementList.Count == 0)
            {
                elementPrefab.gameObject.SetActive(false);
                // The zero padding of names uses the digit count of the pool size: 3 elements give
                // Element_0, while 11 give Element_00.
                string formatStr = "D" + (preLoadCountInSidee * 2 + 1).ToString().Length;

                // The pool is built once. Later calls keep the existing elements.
                for (int i = 0; i <= preLoadCountInSidee * 2; i++)
                {
                    MobileScreenshotElement instElement = Instantiate(elementPrefab, elementPrefab.transform.position, elementPrefab.transform.rotation);
                    instElement.gameObject.SetActive(true);
                    instElement.transform.parent = elementPrefab.transform.parent;
                    instElement.transform.localPosition = Vector3.right * i * pageDistance;
                    screenshotElementList.Add(instElement);
                    instElement.gameObject.name = "Element_" + i.ToString(formatStr);
                }
            }
        }

        public void Load(List<ScreenshotData> list, int showIndex = -1)
        {
            dataList = list;
            Init();
            // Paging buttons are active and shown only when there is more than one screenshot.
            leftButton.interactable = (dataList.Count > 1) ? true : false;
            rightButton.interactable = (dataList.Count > 1) ? true : false;

            leftButton.gameObject.SetActive((dataList.Count > 1) ? true : false);
            rightButton.gameObject.SetActive((dataList.Count > 1) ? true : false);
            if (emptyListTip != null)
            {
                emptyListTip.gameObject.SetActive((dataList.Count <= 0) ? true : false);
            }
            // A negative showIndex keeps the current position.
            if (showIndex >= 0)
            {
                CurrentDataIndex = showIndex;
            }

            for (int i = 0; i < screenshotElementList.Count; i++)
            {
                // Every slot is cleared so no old sprite stays visible before the new data loads.
                screenshotElementList[i].Clear();
            }

            int index = Mathf.Clamp(RepeatIndex(CurrentDataIndex, dataList.Count), 0, dataList.Count - 1);
            ShowPageElement(index, true);
        }

        public void PageStep(int step)
        {
            PageStep(step, false);
        }

        public void PageStep(int step, bool withoutTween)
        {
            ShowPageElement(TargetDataIndex + step, withoutTween);
        }

        public void ShowPageElement(int targetIndex, bool withoutTween = false)
        {
            // Once the target drifts past loopClampCount cycles, the index and both positions are
            // shifted back by the same number of whole cycles, so the view does not change.
            // Example with 4 items and clamp 5: target 21 becomes 1 and the positions move by 20
            // pages.
            if (dataList.Count > 1 && Mathf.Abs(targetIndex) > dataList.Count * loopClampCount)
            {
                int offset = 1;
                if (targetIndex < 0)
                {
                    offset = -1;
                }
                targetIndex -= dataList.Count * loopClampCount * offset;
                targetPagePosition += pageDistance * dataList.Count * loopClampCount * offset;
                PagePosition += pageDistance * dataList.Count * loopClampCount * offset;
            }
            // Without looping, the left button is disabled on index 0 and the right button on the
            // last index.
            if (!loop && dataList.Count > 1)
            {
                if (targetIndex == 0)
                {
                    leftButton.interactable = false;
                }
                else
                {
                    leftButton.interactable = true;
                }
                if (targetIndex >= dataList.Count - 1)
                {
                    rightButton.interactable = false;
                }
                else
                {
                    rightButton.interactable = true;
                }
            }


            if (withoutTween)
            {
                CurrentDataIndex = targetIndex;
            }
            else
            {
                TargetDataIndex = targetIndex;
            }

            // The speed is recomputed here because the cycle shift above may have changed both
            // positions.
            pageMoveSpeed = Mathf.Abs(targetPagePosition - PagePosition) / pageMoveDuration;
            FreshIndexTextInfo(TargetDataIndex);

        }

        void FreshIndexTextInfo(int index)
        {
            if (pageIndexText != null)
            {
                // Shows the page as 1-based and zero-padded to the digit count of the total.
                // Example: index 2 of 12 gives "03 / 12". An empty list gives "0 / 0".
                pageIndexFormat = "D" + dataList.Count.ToString().Length;
                int offsetIndex = 0;
                if (dataList.Count != 0)
                {
                    offsetIndex = 1;
                }
                pageIndexText.text = (RepeatIndex(index, dataList.Count) + offsetIndex).ToString(pageIndexFormat) + " / " + dataList.Count.ToString(pageIndexFormat);
            }
        }

        public bool InPreLoadRange(int index, int showedIndex)
        {
            bool inRange = false;
            // Number of pages kept on each side, measured with wrap-around.
            int preLoadDataCount = (preLoadDataLimit - 1) / 2;
            showedIndex = RepeatIndex(showedIndex, dataList.Count);
            if (index == showedIndex)
            {
                inRange = true;
            }
            if (!inRange && index > showedIndex)
            {
                if (index - showedIndex <= preLoadDataCount)
                {
                    inRange = true;
                }
                // Checks the wrapped distance as well. Example with 10 items, 1 page per side and
                // showing 0: index 9 gives 9-10-0 = -1, which is within range.
                if (index - dataList.Count - showedIndex >= -preLoadDataCount)
                {
                    inRange = true;
                }
            }
            if (!inRange && index < showedIndex)
            {
                if (index - showedIndex >= -preLoadDataCount)
                {
                    inRange = true;
                }
                if (index + dataList.Count - showedIndex <= preLoadDataCount)
                {
                    inRange = true;
                }
            }
            return inRange;
        }

        public float LimitPosition
        {
            get
            {
                // Half-width of the pool window, measured from the centre page.
                return pageDistance * preLoadCountInSidee;
            }
        }

        private int DataIndex(MobileScreenshotElement elemet)
        {
            int result = -1;
            if (elemet != null)
            {
                // Compares by reference. The last match is returned, or -1 when the element is
                // null or holds no data from the list.
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i] == elemet.data)
                    {
                        result = i;
                    }
                }
            }
            return result;
        }

        private int DataIndex(int screenshotElementIndex)
        {
            return DataIndex(Element(screenshotElementIndex));
        }
    }
}
