/*
 * Base component for abilities that are driven by an AbilityHolder rather than by their own
 * Update. The holder calls the three process hooks in order, once per frame or per physics step.
 */
using UnityEngine;

namespace Cyletix.Abilities
    {
    public class Ability<T> : MonoBehaviour where T : Ability<T>
        {
        public AbilityHolder<T> character;

        [SerializeField]
        public bool abilityPermitted = true;
        [SerializeField]
        public bool isFixedUpdate = false;

        /// <summary>
        /// Matches the step length to the loop that drives this ability: the fixed step when
        /// isFixedUpdate is set, the frame delta otherwise.
        /// </summary>
        protected float DeltaTime => isFixedUpdate ? Time.fixedDeltaTime : Time.deltaTime;
        protected float UnsaledDeltaTime => isFixedUpdate ? Time.fixedUnscaledDeltaTime : Time.unscaledDeltaTime;

        protected virtual void Awake()
            {
            }

        protected virtual void Start()
            {
            }

        public virtual void PermitAbility(bool abilityPermitted)
            {
            this.abilityPermitted = abilityPermitted;
            }

        public virtual void EarlyProcessAbility()
            {
            }

        public virtual void ProcessAbility()
            {

            }

        public virtual void LateProcessAbility()
            {

            }
        }
    }
