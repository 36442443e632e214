/*
 * Pages through achievement banners. On start it hooks every banner's puzzle selection, preselects
 * the first puzzle of the first banner, sets the page count and plays the current banner's sound
 * when scrolling completes. The scroll position is turned into a 1-based page, which updates the
 * label, the arrows and the banner whose sound is played. Choosing a puzzle clears the selection
 * in the other banners and forwards the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveBanners : ScrollWindowContentWithArrows
{
    public AchieveBannersScroll scroll;
    public BannerItem[] items;
    public Text pageNum;

    [HideInInspector]
    public int currentPageIndex;
    [HideInInspector]
    public PuzzleItem selectedPuzzle;

    public event BannerItemSelectEventHandler OnSelect;

    /// <summary>
    /// 1-based number of the visible banner, set by PageChanged.
    /// </summary>
    int _currentBanner = 1;

    private void Start()
    {
        base.Start();

        for (int i = 0; i < items.Length; i++)
        {
            BannerItem item = items[i];
            item.OnSelect += OnPuzzleSelect;            
        }
        
        items[0].selectedPuzzle = items[0].puzzles[0];

        scroll.pages = items.Length;
        OnScrollValueChange();

        scroll.OnScrollComplete += PlayBannerSound;
        scroll.OnScrollInstantComplete += PlayBannerSound;

        PlayBannerSound();
    }

    private void PlayBannerSound()
    {
        if (items[_currentBanner - 1].isComplete)
        {
            SoundManager.instance.stopAllEffects();
            // The sound id is 160 plus the banner number, so banner 2 plays id 162.
            SoundManager.instance.playEffect((SoundID)(160 + _currentBanner));
        }
    }

    public void OnScrollValueChange()
    {

        // Maps the 0..1 position onto pages. With 5 pages, 0.5 rounds to page 3. The clamp keeps
        // overscroll inside 1..pages.
        int page = (int)Mathf.Round(scroll.horizontalNormalizedPosition * (scroll.pages - 1) + 1);
        
        page = Mathf.Min(Mathf.Max(page, 1), scroll.pages);

        currentPageIndex = page - 1;
        PageChanged(page, scroll.pages);

        HideArrowsIfScrollStops();
    }

    

    private void OnPuzzleSelect(BannerItem banner, PuzzleItem puzzle)
    {
        foreach(BannerItem item in items)
        {
            if (item != banner)
            {
                item.selectedPuzzle = null;
            }
        }

        if (OnSelect != null)
        {
            OnSelect(banner, puzzle);
        }
    }

    void PageChanged(int page, int pages)
    {
        _currentBanner = page;
        pageNum.text = page + " / " + pages;
        ChangeArrowsStatus(page, pages);
    }
}
