/*
 * Writes a cash amount to the TextMeshPro text using the formatter that matches the current format
 * type, which can be changed at runtime.
 */
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay
{
    /// <summary>
    /// Shows a cash amount in its text with the formatter of the chosen format type.
    /// </summary>
    public class CashDisplayer : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _cashText;
        [SerializeField] private CashFormatType _cashFormatType;

        public CashFormatType CashFormatType
        {
            get { return _cashFormatType; }
            // Setting the type does not redraw the text. The new format shows only on the next
            // DisplayCash call.
            set { _cashFormatType = value; }
        }

        public void DisplayCash(long amount)
        {
            _cashText.text = GetFormatter(_cashFormatType).GetText(amount);
        }

        private static ICashFormatter GetFormatter(CashFormatType formatType)
        {
            // A new formatter is built on every call. MillionsOnly uses the medium formatter,
            // OneDigitAfterDecimalPoint uses the very short one, and any other value falls back to
            // the short one.
            switch (formatType)
            {
                case CashFormatType.MillionsOnly:
                    return new CashFormatterMedium();
                case CashFormatType.OneDigitAfterDecimalPoint:
                    return new CashFormatterVeryShort();
                default:
                    return new CashFormatterShort();
            }
        }
    }
}
