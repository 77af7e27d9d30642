/*
 * Turns an achievement ID into localized share text and shows it, with an image, in a Unity popup.
 * Setting ShareInfo.ID runs the text lookup immediately, so Title and Description are ready as
 * soon as the ID is set. Assigning a ShareInfo to ShareNotification.Info copies its title,
 * description and reward into the labels and requests the image, so Reward must be set before that
 * assignment. The share and close buttons are wired in Awake.
 */
using System;
using UnityEngine;
using I2.Loc;
using TMPro;


public class ShareInfo
{
    private string _title;
    private string _reward;
    private string _description;
    private string _id;

    public string Title
    {
        get { return _title; }
    }

    public string Description
    {
        get { return _description; }
    }

    public string ID
    {
        set
        {
            _id = value;
            Log("SET SHARE INFO ID: " + _id);
            // Every set reruns the lookup; if no key is found, the previous title and description
            // are kept.
            SearchForID(_id);
        }
        get { return _id; }
    }

    public string Reward
    {
        set { _reward = value; }
        get { return _reward; }
    }

    public void Log(object obj, Color color = default(Color))
    {
        Util.Log("Achievement info: " + obj, ColorX.FromHex("#f4ad42FF"));
    }

    private void SearchForID(string id)
    {
        Util.Log("SearchForID: Search for texts....");
        string titleKey = string.Empty, descrKey = string.Empty, foundKey = string.Empty;

        // IDs in ACHI_DICT_FB take priority and skip the general dictionaries entirely.
        if (DataValues.ACHI_DICT_FB.TryGetValue(id, out foundKey))
        {
            Util.Log("Found in Dictionary: ACHI_DICT_FB");
            if (!string.IsNullOrEmpty(foundKey))
            {
                Util.Log("Found texts for: " + foundKey);
                titleKey = DataValues.ACHI_FB_TITLE_PREFIX + foundKey + DataValues.ACHI_TITLE_SUFIX;

                Util.Log("Get Language Equivalents... \n" + titleKey);

                _title = ScriptLocalization.Get(titleKey);
                Util.Log("Title: " + Title);
                // This branch builds only a title key, so the description is cleared rather than
                // left from an earlier ID.
                _description = string.Empty;
            }
        }
        else
        {
            // The loop stops at the first dictionary that holds the ID, so earlier dictionaries
            // win on duplicates; a miss leaves foundKey null, which the check below skips.
            for (int i = 0; i < DataValues.ACHI_DICTIONARIES.Count; i++)
            {
                if (DataValues.ACHI_DICTIONARIES[i].TryGetValue(id, out foundKey))
                {
                    Util.Log("Found in Dictionary Index: " + i);
                    break;
                }
            }


            if (!string.IsNullOrEmpty(foundKey))
            {
                Util.Log("Found texts for: " + foundKey);
                titleKey = DataValues.ACHI_TITLE_PREFIX + foundKey + DataValues.ACHI_TITLE_SUFIX;
                descrKey = DataValues.ACHI_DESCR_PREFIX + foundKey + DataValues.ACHI_DESCR_SUFIX;

                Util.Log("Get Language Equivalents... \n" + titleKey + "\n " + descrKey);

                _title = ScriptLocalization.Get(titleKey);
                Util.Log("Title: " + Title);
                _description = ScriptLocalization.Get(descrKey);
                // The "%d" placeholder becomes the ID's last character, e.g. ID "wins5" turns "Win
                // %d games" into "Win 5 games"; multi-digit endings keep only the final digit.
                _description = _description.Replace("%d", _id[_id.Length - 1] + string.Empty);
                Util.Log("Description: " + Description);
            }
        }
    }
}

public class ShareNotification : MonoBehaviour
{
    public TextMeshProUGUI TitleDisplay;
    public TextMeshProUGUI DescriptionDisplay;
    public TextMeshProUGUI RewardDisplay;

    public UnityEngine.UI.Image Image;
    public UnityEngine.UI.Button CloseButton;

    private ShareInfo _shareInfo;

    public System.Action<ShareNotification> OnCloseAction;
    public UnityEngine.UI.Button ShareButton;
    private UnityEngine.UI.LayoutElement _layoutComponent;

    public UnityEngine.UI.LayoutElement LayoutComponent
    {
        get
        {
            // The LayoutElement is looked up once, on first read, and cached; the setter can
            // replace it.
            if (_layoutComponent == null)
            {
                _layoutComponent = GetComponent<UnityEngine.UI.LayoutElement>();
            }
            return _layoutComponent;
        }
        set { _layoutComponent = value; }
    }


    public ShareInfo Info
    {
        get { return _shareInfo; }
        set
        {
            Util.Log("Set SHARE INFO:");
            _shareInfo = value;
            TitleDisplay.text = _shareInfo.Title;
            DescriptionDisplay.text = _shareInfo.Description;
            RewardDisplay.text = _shareInfo.Reward;

            // The cache key built here must match the one OnAchievementRequestComplete uses to
            // read the sprite back from Overlord.AssetDictionary.
            AssetLoader.RequestLocalFile(DataValues.ACHIEVEMENT_URL + _shareInfo.ID + DataValues.PNG_EXT,
                 DataValues.ACHIEVEMENT_KEY + _shareInfo.ID, OnAchievementImageError, OnAchievementRequestComplete);
        }
    }

    private void OnAchievementRequestComplete()
    {
        // Unity's destroyed-object check makes a late callback do nothing if the popup was
        // destroyed while the request was pending.
        if (this)
        {
            Sprite sprite = null;
            // If the key is absent, the image keeps whatever sprite it already had.
            if (Overlord.AssetDictionary.TryGetValue(DataValues.ACHIEVEMENT_KEY + _shareInfo.ID, out sprite))
            {
                Image.sprite = sprite;
            }
        }
    }

    private void OnAchievementImageError()
    {
        if (this)
        {
            Image.sprite = Overlord.SpriteData.Popups_DefaultUserAvatarSprite;
        }
    }

    private void Awake()
    {
        ShareButton.onClick.AddListener(OnShare);
        CloseButton.onClick.AddListener(OnClose);
    }

    public void OnShare()
    {
        // The shared image URL is the same one used to load the popup's image.
        Overlord.Instance.FacebookManager.Share(DataValues.FB_APP_LINK, _shareInfo.Title, _shareInfo.Description, DataValues.ACHIEVEMENT_URL + _shareInfo.ID + DataValues.PNG_EXT);
    }

    private void OnClose()
    {
        // The popup does not close itself; whoever set OnCloseAction receives this instance and
        // decides what to do.
        if (OnCloseAction != null)
        {
            OnCloseAction(this);
        }
    }
}
