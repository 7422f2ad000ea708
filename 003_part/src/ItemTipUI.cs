/*
 * Shows a tip panel whose text depends on an item type, and a progress tip while a pet model
 * downloads. show picks an entry from tipsStr and sets the label at once. showLoadTips only
 * records a model id and version; Update then polls the asset cache and PetUpdateController each
 * frame, writes the percentage and closes the panel once the model is cached or fully loaded.
 * OnClose hides the panel and may resume a pending full-pet purchase in PetUI.
 */
using UnityEngine;
using System;
using GameHelper;
using BearGame;
using BearCommon;
using GameData;

public class ItemTipUI : MonoBehaviour
{
    public enum ItemNameType
    {
        ItemName_TICKET = 0,
        ItemName_PEACH = 1,
        ItemName_MELON = 2,
        ItemName_PUZZLE = 3,
        ItemName_ACTIVITY = 4,
        ItemName_EGG = 5,
        ItemName_APPLE = 6,
        ItemName_SWEAT = 7,
        ItemName_COMPETITION = 8,
        ItemName_GETINGPETTIPS = 9
    }

    /// <summary>
    /// Entries 0 to 7 describe items and 8 and 9 are standalone messages; entry 4 holds three
    /// alternatives separated by '_', chosen per activity.
    /// </summary>
    private string[] tipsStr =
    {
        "可以官方淘宝合作店使用，可抵扣相应价格。",
        "天宫散落的仙桃。收集齐80个可兑换角色美熊王。",
        "熊二爱吃的西瓜。收集齐50个可兑换角色熊二。",
        "实物玩具卡片。收集总数16张卡片就可获得实物玩具。",
        "神秘的物品_端午节的传统节日食品，收集可以换取实物奖励。_可爱的棒棒糖，不仅好吃。还可以换取实物奖励。",
        "神秘的宠物蛋，精心照顾可以孵化出来可爱的萌宠。",
        "宠物蛋孵化的必需品，帮助宠物蛋孵化。",
        "宠物爱吃的水果，可以帮助宠物升级提升能力。",

        "至少拥有两个角色才能参加争霸赛！",
        "正在向萌宠星球获取宠物基因，请保持网络通畅并耐心等候！",

    };

    private string modelId = "";
    private int version = 1;

    public UILabel itemTipLabel;

    private ItemNameType curType = 0;

    public void show( ItemNameType type )
    {
        curType = type;

        UIManager.self.ShowPanel( UIManager.self.itemTipUI.gameObject, true );
        int typeId = 0;
        String move = "";
        // Most cases copy an index into typeId and reach the final assignment; ACTIVITY and
        // unknown values set the label themselves and return early, and move stays empty
        // throughout.
        switch (type)
        {
            case ItemNameType.ItemName_TICKET:
                typeId = 0;
                break;
            case ItemNameType.ItemName_PEACH:
                typeId = 1;
                break;
            case ItemNameType.ItemName_MELON:
                typeId = 2;
                break;
            case ItemNameType.ItemName_PUZZLE:
                typeId = 3;
                break;
            case ItemNameType.ItemName_ACTIVITY:
                // Activity ids start at 100: curActId 100, 101 and 102 select the first, second
                // and third '_' segment of entry 4.
                itemTipLabel.text = tipsStr[4].Split('_')[ItemDropMgr.curActId - 100];
                return;
            case ItemNameType.ItemName_EGG:
                typeId = 5;
                break;
            case ItemNameType.ItemName_SWEAT:
                typeId = 6;
                break;
            case ItemNameType.ItemName_APPLE:
                typeId = 7;
                break;


            case ItemNameType.ItemName_COMPETITION:
                typeId = 8;
                break;
            case ItemNameType.ItemName_GETINGPETTIPS:
                typeId = 9;
                break;
                
            default:
                itemTipLabel.text = tipsStr[4].Split('_')[0];
                return;
        }
        itemTipLabel.text = tipsStr[typeId] + move;
    }

    /// <summary>
    /// Only stores what Update needs, and the label is left for Update to fill. The model id keeps
    /// the part before the first '_', so "12_3" becomes "12".
    /// </summary>
    public void showLoadTips( string _modelId,int _version )
    {
        version = _version;

        UIManager.self.ShowPanel( UIManager.self.itemTipUI.gameObject, true );
        curType = ItemNameType.ItemName_GETINGPETTIPS;
        string[] data = _modelId.Split( '_' );

        modelId = data[0];
    }

    private void OnClose()
    {
        UIManager.self.ShowPanel( UIManager.self.itemTipUI.gameObject, false );

        //购买宠物蛋
        if(UIManager.self.NewPetUI.activeInHierarchy && PetUI.self!= null && PetUI.self.isFullPetBtn && PetUI.self.fullBtnGo != null)
        {
            // The flag is cleared before GetFullPet so a later close of this panel does not repeat
            // the purchase.
            PetUI.self.isFullPetBtn = false;
            PetUI.self.GetFullPet(PetUI.self.fullBtnGo);
        }
    }

    private void OnCancel()
    {
        UIManager.self.ShowPanel( UIManager.self.itemTipUI.gameObject, false );
    }

    private void Update()
    {
        if( gameObject.activeSelf )
        {
            if( curType == ItemNameType.ItemName_GETINGPETTIPS )
            {
                // Until showLoadTips supplies an id, the panel waits without touching the label.
                if( modelId.Length == 0 )
                    return;

                if( Caching.IsVersionCached( "http://center.example/u3d/" + modelId + ".unity3d", version ) == true )
                {
                    OnClose();
                    return;
                }

                float percent = PetUpdateController.self.getModelLoadPercent(modelId);

                // The fraction is rounded to two decimals before scaling, so 0.456 shows as about
                // 46%.
                itemTipLabel.text = tipsStr[(int)ItemNameType.ItemName_GETINGPETTIPS] + "\n" + "已获取" + float.Parse(percent.ToString("0.00")) * 100 + "%";
                
                if( percent == 1 )
                {
                    OnClose();
                }
            }
        }
    }
}
