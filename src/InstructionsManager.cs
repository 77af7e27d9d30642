using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the table's notices (the InstructionObjects of NOTIFY_MESSAGE) in one banner. A notice
/// that is not sticky hides itself after a few seconds unless another has replaced it.
/// </summary>
public class InstructionsManager : MonoBehaviour {
    public enum InstructionType {
        GREEN
    }

    private const float NOTICE_SECONDS = 3.0f;

    private static InstructionsManager _instance;

    /// <summary>
    /// The banner; NoticeDisplay sits on it.
    /// </summary>
    public Image NoticeBackground;
    public TextMeshProUGUI NoticeDisplay;

    public static InstructionsManager Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<InstructionsManager>();
            }
            return _instance;
        }
    }

    private void Awake() {
        EventManager.AddEventListener(EventManager.NOTIFY_MESSAGE, OnNotifyMessage);
        Util.HideObject(NoticeBackground.gameObject);
    }

    /// <summary>
    /// A green notice with the current language's text for the term.
    /// </summary>
    public InstructionObject GetGreenInstructions(string term) {
        return new InstructionObject {
            InstructionType = InstructionType.GREEN,
            NotifMessage = ScriptLocalization.Get(term)
        };
    }

    private void OnNotifyMessage(object arg0) {
        ShowNotice((InstructionObject)arg0);
    }

    /// <summary>
    /// The notice shown becomes Overlord.LastNotice.
    /// </summary>
    private void ShowNotice(InstructionObject notice) {
        Overlord.LastNotice = notice;
        NoticeDisplay.text = notice.NotifMessage;
        if (notice.ChangeColorEnabled) {
            NoticeBackground.color = GetColor(notice.InstructionType);
        }
        Util.ShowObject(NoticeBackground.gameObject);
        if (!notice.Sticky) {
            StartCoroutine(HideAfterSeconds(notice, NOTICE_SECONDS));
        }
    }

    private IEnumerator HideAfterSeconds(InstructionObject notice, float seconds) {
        yield return new WaitForSeconds(seconds);
        if (Overlord.LastNotice == notice) {
            Util.HideObject(NoticeBackground.gameObject);
        }
    }

    private static Color GetColor(InstructionType type) {
        switch (type) {
            case InstructionType.GREEN:
            default:
                return ColorX.FromHex("#2E8B3AFF");
        }
    }
}
