// Stand-in for I2 Localization: the Localize component. It shows its term's translation in the
// TextMeshProUGUI or Text on its GameObject when enabled, when the term is set, and again whenever
// the language changes.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc {
    public class Localize : MonoBehaviour {
        internal static readonly List<Localize> Live = new List<Localize>();

        [SerializeField] string _term = "";

        public void SetTerm(string primary) {
            _term = primary;
            OnLocalize();
        }

        internal void OnLocalize() {
            if (string.IsNullOrEmpty(_term)) return;
            string translation = LocalizationManager.GetTranslation(_term);
            TextMeshProUGUI textMesh = GetComponent<TextMeshProUGUI>();
            if (textMesh != null) {
                textMesh.text = translation;
                return;
            }
            Text text = GetComponent<Text>();
            if (text != null) text.text = translation;
        }

        void OnEnable() {
            if (!Live.Contains(this)) Live.Add(this);
            OnLocalize();
        }

        void OnDisable() {
            Live.Remove(this);
        }
    }
}
