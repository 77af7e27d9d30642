// Stand-in for I2 Localization: RegisterGlobalParameters, a component that, while enabled, gives
// the values of the "{[NAME]}" parameters in translations (null: not one of its parameters).
using UnityEngine;

namespace I2.Loc {
    public class RegisterGlobalParameters : MonoBehaviour {
        public virtual string GetParameterValue(string ParamName) {
            return null;
        }

        void OnEnable() {
            if (!LocalizationManager.ParamManagers.Contains(this)) LocalizationManager.ParamManagers.Add(this);
            LocalizationManager.LocalizeAll();
        }

        void OnDisable() {
            LocalizationManager.ParamManagers.Remove(this);
        }
    }
}
