using System.Collections;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Panel that runs Open and Close animator triggers; the animator runs only while shown.
    /// </summary>
    public abstract class AnimatedAbstractUIController : AbstractUIController
    {
        private Animator _animator;
        private static readonly string OPEN = "Open";
        private static readonly string CLOSE = "Close";


        void Awake()
        {
            _animator = Root.GetComponent<Animator>();
            _animator.enabled = false;
        }

        public override void Open()
        {
            // A reopen cancels a close still waiting for its clip.
            StopAllCoroutines();
            _animator.enabled = true;
            _animator.SetTrigger(OPEN);
            base.Open();
        }

        /// <summary>
        /// The closed state is set only after the clip ends; Open during that wait cancels it, and
        /// a second Close restarts it.
        /// </summary>
        public override void Close()
        {
            if (!m_Opened)
            {
                return;
            }
            _animator.SetTrigger(CLOSE);
            StopAllCoroutines();
            StartCoroutine(C_Close());
        }

        private IEnumerator C_Close()
        {
            // Waits for the length of the clip playing now on layer 0; throws if no clip is
            // playing.
            yield return new WaitForSeconds(_animator.GetCurrentAnimatorClipInfo(0)[0].clip.length);
            base.Close();
            _animator.enabled = false;
        }
    }
}
