/*
 * Ability base for player-controlled components; the holder fills player and input during its
 * Awake.
 */
using Rewired;
using UnityEngine;

namespace Cyletix.Abilities
    {
    public class PlayerAbility : Ability<PlayerAbility>
        {
        [HideInInspector]
        public PlayerAbilityHolder player;
        public Player input;
        }
    }
