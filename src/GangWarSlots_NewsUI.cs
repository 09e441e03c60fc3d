/*
 * Shows one news entry with the initiator's portrait, result text and age. Pressing fight closes
 * the news screen, makes the news initiator the opponent, and opens the store through the root. It
 * also replaces the back action, so backing out returns to the main screen and reopens the news
 * list.
 */
using UnityEngine;

public class GangWarSlots_NewsUI : MonoBehaviour
{
    [SerializeField]
    GangWarSlotsUIRoot root;
    [SerializeField]
    tk2dSprite portrait;
    [SerializeField]
    TextMesh message, time;

    NewsBO cachedNews;

    public void Setup(NewsBO newsDetail)
    {
        cachedNews = newsDetail;
        portrait.SetSprite(Constants.getNameFromItemID(newsDetail.initiatorcharacterId));
        message.text = GenericMenus.GM_UIConstants.ResolveTextSize(newsDetail.Result,32);
        time.text = newsDetail.EventBefore;
    }

    void onFightPressed()
    {
        GenericMenus.GM_UIRootController.OnBackPressed();
        Constants.Opponent_Gang_ID = (int)cachedNews.InitiatorId;
        Constants.Opponent_Selected_Character = Constants.getNameFromItemID(cachedNews.initiatorcharacterId);
        root.BringScreenInView(GenericMenus.GM_UIConstants.UI_Screens.STORE);
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SlotScreen");
        GenericMenus.GM_UIRootController.ReplaceBackButtonEventForScreen(() =>
        {
            root.BringScreenInView(GenericMenus.GM_UIConstants.UI_Screens.MAIN);
            root.OnNewsPressed();
        });
    }
}
