/*
 * Fills an image bar from empty to full over a set time on a shared coroutine host, then calls an
 * optional callback. Init must come before StartFill, because it stores the time and callback that
 * the coroutine reads.
 */
using System;
using System.Collections;
using Velnotia.Core;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Velnotia.UI
{
   public class ProgressBar : MonoBehaviour
   {
	   private Action _onFilled;
	   
      [FormerlySerializedAs("_image")] [SerializeField] private Image _bg;
      [SerializeField] private Image _progress;
      private float _fillTime;
      private Coroutine _coroutine;
      
      public void Init(float startValue, float fillTime, Action onFilled = null)
      {	
	      _progress.fillAmount = Mathf.Clamp01(startValue);
	      _fillTime = fillTime;
	      _onFilled = onFilled;
      }
      
      public void SetProgress(float value)
      {
	      _progress.fillAmount = Mathf.Clamp01(value);
      }
      
      public void StartFill()
      {
	      // The handle is kept so that StopFill can stop this run.
	      _coroutine = CoroutineLauncher.Instance.StartCoroutine(C_FillProgress(_fillTime));
      }
      
      public void StopFill()
      {
	      CoroutineLauncher.Instance.StopCoroutine(_coroutine);
      }

      private IEnumerator C_FillProgress(float fillTime)
      {
	      // The fill restarts from 0 here, not from the start value given to Init.
	      var timePassed = 0f;
	      // Each frame adds its own share of the fill. For example, fillTime 5 at 0.02s per frame
	      // adds 0.004 per frame, and the loop ends after fillTime seconds.
	      var t = 0f;
	      while (timePassed < fillTime)
	      {
		      t += Time.deltaTime / fillTime;
		      timePassed += Time.deltaTime;
		      _progress.fillAmount = t;
		      yield return null;
	      }
	      // Reached only when the loop ends, so a stopped fill never calls back; the callback
	      // defaults to null in Init.
	      _onFilled.TryInvoke();
      }
   }
}
