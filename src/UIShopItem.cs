/*
 * One recycled row of a vertical loop list, showing a shop entry as a toggle. Each bind through
 * OnRenderer rebuilds the label and the icon and mask sprites. It turns the toggle on only for the
 * entry matching UIShopMgr's selectID, and lets IsShoping lock the row. Picking another entry
 * calls OnSelectHandler, stores its selectID and stops the shared group from switching off, so one
 * row stays selected.
 */
using Tables;
using UnityEngine;
using UnityEngine.UI;

public class UIShopItem : VerticalLoopListItem
{
    private int userItemLevelMax = 1;
    private Image img;
    private Text numText;
    private GameObject selectedGo;
    private Texture2D tex;
    private Toggle toggle;
    private UIShopItemDate uiShopItemDate;
    private Sprite imgSprite;
    private Sprite maskSprite;

    private void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnValueChanged);
        numText = transform.Find("Text").GetComponent<Text>();
        selectedGo = transform.Find("selected").gameObject;
        img = transform.Find("Image").GetComponent<Image>();
        // All rows share the manager's ToggleGroup, so turning one on turns the others off.
        toggle.group = UIShopMgr.Instance.GetToggleGroup();
    }

    /// <summary>
    ///     点击事件
    /// </summary>
    /// <param name="arg0"></param>
    private void OnValueChanged(bool arg0)
    {
        if (arg0)
        {
            // Setting isOn for the already selected row during a bind also fires this handler; the
            // early return keeps it from selecting again.
            if (UIShopMgr.Instance.selectID == uiShopItemDate.ShopID)
            {
                return;
            }

            OnSelectHandler(this);
            UIShopMgr.Instance.selectID = uiShopItemDate.ShopID;
            UIShopMgr.Instance.GetToggleGroup().allowSwitchOff = false;
        }
    }

    private void ClickBtn()
    {
    }

    protected override void OnRenderer()
    {
        base.OnRenderer();
        toggle.isOn = false;
        uiShopItemDate = (UIShopItemDate)mData;
        UpItemData();
        IsShoping();
    }

    private void UpItemData()
    {
        // A toggle in a group that forbids switching off can stay on when it is the only one on.
        // Allowing switch-off here lets the else branch below clear a row that is no longer
        // selected.
        if (toggle.isOn && uiShopItemDate.ShopID != UIShopMgr.Instance.selectID)
        {
            UIShopMgr.Instance.GetToggleGroup().allowSwitchOff = true;
        }

        if (!toggle.isOn && uiShopItemDate.ShopID == UIShopMgr.Instance.selectID)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }

        // The label shows the item's mergeOrder.
        numText.text = uiShopItemDate.itemModel.mergeOrder.ToString();
        // Both the normal icon and the mask sprite are built on each render, replacing the last
        // ones; IsShoping chooses which one to show.
        Destroy(imgSprite);
        Destroy(maskSprite);
        tex = GS2Runner.LoadRes<Texture2D>("AssetLib/Art/Texture/" + uiShopItemDate.itemModel.iconPath + ".png");
        imgSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f),
            100);
        tex = GS2Runner.LoadRes<Texture2D>("AssetLib/Art/Texture/" + uiShopItemDate.shopModel.maskRes + ".png");
        maskSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f),
            100);
    }

    private void IsShoping()
    {
        userItemLevelMax = SingletonBehaviour<GamePlayerInfo>.Instance.GetUserItemLevelMax(uiShopItemDate.itemModel.type);
        // Let m be the value GetUserItemLevelMax returns for the item type. With m = 5, tiers 1 to
        // 3 show the icon and can be picked, while tiers 4 and up show the mask and cannot. With m
        // = 1, only tier 1 is open.
        if (userItemLevelMax >= 3 && uiShopItemDate.itemModel.mergeOrder == userItemLevelMax - 1)
        {
            img.sprite = maskSprite;
            toggle.interactable = false;
        }
        else if(userItemLevelMax==1&&uiShopItemDate.itemModel.mergeOrder==1)
        {
            img.sprite = imgSprite;
            toggle.interactable = true;
        }
        else if (uiShopItemDate.itemModel.mergeOrder >= userItemLevelMax)
        {
            img.sprite = maskSprite;
            toggle.interactable = false;
        }
        else
        {
            img.sprite = imgSprite;
            toggle.interactable = true;
        }
    }
}
