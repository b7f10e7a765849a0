// Replacement of I2 Localization (I2.Loc): Localize, the component that shows a label's term in the current language.
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>Shows its term on its object's label in the current language, again after every change.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term;

        void OnEnable() { Apply(); LocalizationManager.OnLocalizeEvent += Apply; }
        void OnDisable() => LocalizationManager.OnLocalizeEvent -= Apply;
        void Apply() => GetComponent<TextMeshPro>().text = LocalizationManager.GetTermTranslation(Term);
    }
}
