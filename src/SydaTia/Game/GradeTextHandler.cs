/*
 * Shows a grade word, Bad to Perfect, as a popup. SetGrade activates the object, sets localized
 * text and plays a show-out effect whose completion hides the object and resets its scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public enum GradeText
    {
        Bad,
        Good,
        Great,
        Perfect,
    }

    public class GradeTextHandler : MonoBehaviour
    {
        [SerializeField]
        private Text m_Text;

        public void SetGrade(GradeText grade)
        {
            gameObject.SetActive(true);
            m_Text.text = GetGradeText(grade);
            Anim.PlayShowOutEffect(m_Text.transform,OnShowComplete,1,1);
        }

        private void OnShowComplete()
        {
            gameObject.SetActive(false);
            // The scale reset targets this transform, while the effect was played on the text's
            // transform.
            this.transform.localScale = Vector3.one;
        }

        private string GetGradeText(GradeText grade)
        {
            switch (grade)
            {
                case GradeText.Bad:
                    return TDLanguageTable.Get("Grade_bad");
                case GradeText.Good:
                    return TDLanguageTable.Get("Grade_good");
                case GradeText.Great:
                    return TDLanguageTable.Get("Grade_great");
                case GradeText.Perfect:
                    // Example: a perfect count of 3 gives the Grade_perfects text followed by 3; a
                    // count of 1 or less uses Grade_perfect alone.
                    if (LevelControl.S.PerfertNum > 1)
                    {
                        return TDLanguageTable.Get("Grade_perfects") + LevelControl.S.PerfertNum;
                    }
                    return TDLanguageTable.Get("Grade_perfect");
                default:
                    // Values outside the four grades show an empty label.
                    return string.Empty;
            }
        }
    }
}
