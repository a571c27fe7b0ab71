/*
 * After the base Awake gathers abilities, fetches the Rewired player for playerId and hands both
 * it and this holder to each ability.
 */
using Rewired;

namespace Cyletix.Abilities
    {
    public class PlayerAbilityHolder : AbilityHolder<PlayerAbility>
        {
        public int playerId;
        protected Player input;
        protected override void Awake()
            {
            base.Awake();
            input = ReInput.players.GetPlayer(playerId);
            foreach (var item in abilities)
                {
                item.player = this;
                item.input = input;
                }
            }
        }
    }
