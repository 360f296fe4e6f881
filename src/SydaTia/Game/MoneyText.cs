/*
 * Displays a currency-formatted amount with an optional prefix and briefly pulses its scale after
 * each update.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MoneyText : MonoBehaviour
    {
        Text m_MoneyText;
        int m_ScaleFrame;
        void Awake()
        {
            // Needs a Text component on the same object; UpdateString writes through it.
            m_MoneyText = GetComponent<Text>();
        }

        public void UpdateString(string text, string head = "")
        {
            // Arms a four-frame pulse: Update then sets scale to 1.09, 1.06, 1.03 and finally 1,
            // and stops at zero.
            m_ScaleFrame = 4;
            m_MoneyText.text = string.Format("{0}{1}", head, BigIntHelper.Convert2CurrencyFormat(text, 3));
        }

        // Update is called once per frame
        void Update()
        {
            if (m_ScaleFrame == 0) {
                return;
            }

            m_ScaleFrame--;

            float delta = m_ScaleFrame * 0.03f;

            gameObject.transform.localScale = Vector3.one + new Vector3(delta, delta, delta);
        }
    }
}
