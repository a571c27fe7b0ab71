/*
 * Collects every TAbility component on its GameObject and runs the permitted ones in three passes:
 * EarlyProcessAbility on all of them, then ProcessAbility, then LateProcessAbility. Each phase can
 * therefore rely on the previous phase having run for every ability. Update drives abilities with
 * isFixedUpdate off, and FixedUpdate drives those with it on, so each ability runs in only one
 * loop. Abilities with abilityPermitted false are skipped in every pass.
 */
using UnityEngine;

namespace Cyletix.Abilities
    {
    public class AbilityHolder<TAbility> : MonoBehaviour where TAbility : Ability<TAbility>
        {
        public TAbility[] abilities;
        public Transform model;

        protected virtual void Awake()
            {
            // Only components on this same GameObject are found. The array is fixed here, so
            // abilities added later are never run or returned by GetAbility.
            abilities = GetComponents<TAbility>();
            foreach (var item in abilities)
                {
                item.character = this;
                }

            // Falls back to this transform when no model is assigned in the Inspector.
            if (model == null)
                model = transform;
            }

        protected virtual void Update()
            {
            foreach (var ability in abilities)
                {
                if (ability.isFixedUpdate)
                    continue;
                if (ability.abilityPermitted)
                    ability.EarlyProcessAbility();
                }
            foreach (var ability in abilities)
                {
                if (ability.isFixedUpdate)
                    continue;
                if (ability.abilityPermitted)
                    ability.ProcessAbility();
                }
            foreach (var ability in abilities)
                {
                if (ability.isFixedUpdate)
                    continue;
                if (ability.abilityPermitted)
                    ability.LateProcessAbility();
                }
            }

        protected virtual void FixedUpdate()
            {
            foreach (var ability in abilities)
                {
                if (!ability.isFixedUpdate)
                    continue;
                if (ability.abilityPermitted)
                    ability.EarlyProcessAbility();
                }
            foreach (var ability in abilities)
                {
                if (!ability.isFixedUpdate)
                    continue;
                if (ability.abilityPermitted)
                    ability.ProcessAbility();
                }
            foreach (var ability in abilities)
                {
                if (!ability.isFixedUpdate)
                    continue;
                if (ability.abilityPermitted)
                    ability.LateProcessAbility();
                }
            }

        /// <summary>
        /// Returns the first ability assignable to T in array order, or null when none matches.
        /// </summary>
        public virtual T GetAbility<T>() where T : TAbility
            {
            foreach (var ability in abilities)
                {
                if (ability is T t)
                    return t;
                }
            return null;
            }
        }
    }
