using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The panel queue: when used, it loads the panel prefabs one loader after another and builds
/// their panels under this object, and sets resInited when every loader has reported. When not
/// used, ViewPrepCommand builds the panels itself, which it does whenever resInited is false.
/// The loaders run in the order ViewPrepCommand builds the same panels, so a panel another one
/// reads (the sub card list, the sub history list) is there first.
/// </summary>
public class PanelResQueMgr : SingletonMono<PanelResQueMgr>
{
    /// <summary>
    /// Off: the queue leaves the panels to ViewPrepCommand, which also builds the login, waiting
    /// room, BGM switch and countdown panels that no loader makes.
    /// </summary>
    public bool used = false;
    public bool resInited = false;

    private int _doneCount;
    private bool _started;

    public void startInit()
    {
        if (!used || _started)
        {
            return;
        }
        _started = true;
        StartCoroutine(LoadQueue());
    }

    private IEnumerator LoadQueue()
    {
        List<BaseQueMember> members = new List<BaseQueMember>
        {
            new QuCardPanelHome(),
            new QuSubHistoryList(),
            new QuSubAlbumPanel(),
            new QuSubLocalHistoryPanel(),
            new QuGiantScreenCatPanel(),
            new QuMovieLibraryCatPanel(),
            new QuSearchResultPanel(),
            new QuTabPanel(),
            new QuTrySeeMessToatPanel(),
            new QuCatePanel(),
            new QuVideoControlPlayPanel(),
            new QuPlayVideoPanel(),
            new QuUserProfilePanel(),
            new QuLocalHistoryPanel(),
            new QuSearchPanel(),
            new QuEmpityPanel(),
            new QuGiantScreenPanel(),
            new QuVideoSelectionPanel(),
            new QuVideoRecommendPanel(),
            new QuQuickFlipPanel(),
            new QuMovieLibraryPanel(),
            new QuLiveCardPanel(),
            new QuTwoConfirmationPanel(),
            new QuLiveDetailsPanel(),
            new QuLiveTidbitsPanel(),
            new QuResumePlay(),
            new QuGazeCircle(),
            new QuLivePreviewPanel(),
        };
        foreach (BaseQueMember member in members)
        {
            yield return StartCoroutine(member.Load(OnMemberDone));
        }
        resInited = _doneCount >= members.Count;
    }

    private void OnMemberDone(int count)
    {
        _doneCount += count;
    }
}
