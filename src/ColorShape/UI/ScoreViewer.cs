/*
 * Drives the game-over score panel. DisplayScore stores the score, fires animator triggers and
 * fills the record and loot-detail texts. The coins total is then counted up in two stages and
 * finally credited to the player. Every later call reads the stored score, so DisplayScore must
 * run first. AddDiamondsToCoins counts from 0 to the diamond coins, and AddCoinsToCoins continues
 * from that value to the full earned coins. UpdateGeneralCoinsCounter credits the coins and raises
 * the CreditCoinsIsDone flag, which other code can read or reset.
 */
using System.Collections;
using System.Collections.Generic;
using ColorShape.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ColorShape.UI
{
    public class ScoreViewer : MonoBehaviour
    {
        public Text                 pointsText;
        public Text                 coinsTitleText;
        public Text                 coinsValueText;
        public Text                 recordTitleText;
        public Text                 recordValueText;
        public TextMeshProUGUI      diamondsDetailsText;
        public TextMeshProUGUI      coinsDetailsText;
        public Text                 coinsCounter;
        public AudioClip            newRecordFX;

        #region Instance methods

        #region MonoBehaviour

        void Awake()
        {
            mAnimator = GetComponent<Animator>();
        }

        #endregion

        #region CreditCoins Completion

        public bool CreditCoinsIsDone
        {
            get { return mCreditCoinsIsDone; }
            set { mCreditCoinsIsDone = value; }
        }

        #endregion

        #region Managing score

        #region Display

        /// <summary>
        /// On a new record, the title and value show localized messages instead of a number, and a
        /// sound plays; otherwise the previous best is shown. Triggers fire in the order
        /// ScoreDisplaying, then NewRecord if it applies, then ScoreDetails.
        /// </summary>
        public void DisplayScore(GameScore score)
        {
            mScore = score;
            mAnimator.SetTrigger("ScoreDisplaying");

            if(score.IsNewRecord)
            {
                mAnimator.SetTrigger("NewRecord");
                recordTitleText.text    = Localizer.Shared.Localize("gameover.label.newrecord.title");
                recordValueText.text    = Localizer.Shared.Localize("gameover.label.newrecord.detail");
                
                Singleton<SoundManager>.Instance.Play(newRecordFX);
            }
            else
            {
                recordTitleText.text    = Localizer.Shared.Localize("common.label.record");
                recordValueText.text    = score.BestRecord.ToString();
            }

            diamondsDetailsText.text = mScore.CountDiamondLoots  + " x <sprite=0>= " + mScore.EarnedCoinsForDiamondLoots;
            coinsDetailsText.text    = mScore.CountCoinLoots     + " x <sprite=0>= " + mScore.EarnedCoinsForCoinLoots;

            mAnimator.SetTrigger("ScoreDetails");
        }

        /// <summary>
        /// Reads mScore, so DisplayScore must have run before this is called.
        /// </summary>
        public void OnScoreDisplayingStarted()
        {
            pointsText.text = mScore.Points.ToString();
        }

        #endregion

        #region Diamonds

        public void AddDiamondsToCoins()
        {
            object[] bundle = { 0, mScore.EarnedCoinsForDiamondLoots, coinsValueText };
            StartCoroutine("CountTo", bundle);
        }

        #endregion

        #region Coins

        public void AddCoinsToCoins()
        {
            object[] bundle = { mScore.EarnedCoinsForDiamondLoots, mScore.EarnedCoins, coinsValueText };
            StartCoroutine("CountTo", bundle);
        }

        #endregion

        #region Credit

        public void UpdateGeneralCoinsCounter()
        {
            Singleton<PlayerManager>.Instance.CreditCoins(mScore.EarnedCoins);
            mCreditCoinsIsDone = true;
        }

        #endregion

        #region Utils

        /// <summary>
        /// Counts an integer from start to target over duration seconds (0.5) with ease-in-out. The
        /// bundle holds start, target and text view in that order, because starting a coroutine by
        /// name passes a single argument. Example: start 0, target 40 and t 0.5 give a SmoothStep
        /// of 0.5, so the text shows 20; the int cast truncates. SmoothStep clamps t, so the last
        /// frame shows exactly the target even when t overshoots 1.
        /// </summary>
        private IEnumerator CountTo(object[] bundle)
        {
            int start       = (int) bundle[0];
            int target      = (int) bundle[1];
            Text textview   = (Text) bundle[2];

            int value = start;
            float rate = 1f / duration;
            float t = 0;

            while(t < 1)
            {
                t += Time.deltaTime * rate;
                value = (int) Mathf.Lerp(start, target, Mathf.SmoothStep(0, 1, t));
                textview.text = value.ToString();
                yield return null;
            }
        }

        #endregion

        #endregion

        #endregion

        #region Members

        Animator            mAnimator;
        GameScore           mScore;
        bool                mCreditCoinsIsDone;
        float               duration = 0.5f;

        #endregion
    }
}
