/*
 * Fills a UI Text with the localized string for textID: once when enabled, and again whenever
 * Language announces a change. It subscribes only while enabled and unsubscribes in OnDisable. The
 * Text is searched for first with GetComponentInChildren, which includes this object, and then
 * with GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorteTro
{
    public class TextIDHelper : MonoBehaviour
    {
        public string textID = null;

        void OnEnable()
        {
            UpdateText();
            Language.OnLanguageChanged += UpdateText;
        }

        void OnDisable()
        {
            Language.OnLanguageChanged -= UpdateText;
        }

        private void UpdateText()
        {
            // A null or empty id leaves the Text as authored.
            if (textID == null || textID == string.Empty)
            {
                return;
            }

            Text uiText = FindUIText();

            if (uiText != null)
            {
                uiText.text = Language.GetText(textID);
            }
        }

        private Text FindUIText()
        {
            Text uiText = this.GetComponentInChildren<Text>();

            if (uiText == null)
            {
                uiText = this.GetComponent<Text>();
            }

            return uiText;
        }
    }
}
