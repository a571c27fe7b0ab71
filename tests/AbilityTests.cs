/*
 * Checks the ability framework through Probe, an ability that appends its label and the pass name
 * to one static log, so the order of early, process and late passes can be read back as a list of
 * strings. Each test builds a game object by hand, attaches abilities and a holder, and then
 * checks what the holder collected, what each ability was handed, or what the log recorded over
 * frames driven through Engine.Frame.
 */
using System.Collections.Generic;
using Cyletix.Abilities;
using Rewired;
using UnityEngine;
using Xunit;

public class Probe : Ability<Probe>
{
    /// <summary>
    /// Static, so every Probe on every object writes to the same list; a test must clear it right
    /// before the frames it checks.
    /// </summary>
    public static readonly List<string> log = new List<string>();
    public string label;

    public override void EarlyProcessAbility() => log.Add(label + " early");
    public override void ProcessAbility() => log.Add(label + " process");
    public override void LateProcessAbility() => log.Add(label + " late");
}

/// <summary>
/// An empty subclass, so GetAbility can be asked for the more derived type and must tell the two
/// apart.
/// </summary>
public class Dash : Probe { }

public class AbilityTests : SceneTest
{
    [Fact]
    public void AbilityHolderCollectsTheAbilitiesOnItsGameObject()
    {
        var go = new GameObject();
        var walk = go.AddComponent<Probe>();
        var dash = go.AddComponent<Dash>();
        var holder = Add<AbilityHolder<Probe>>(null, go);

        // The holder's abilities follow the order the components were added: walk, then dash.
        Assert.Equal(new Probe[] { walk, dash }, holder.abilities);
        Assert.Same(holder, dash.character);
        Assert.Same(go.transform, holder.model);
        Assert.Same(walk, holder.GetAbility<Probe>());
        Assert.Same(dash, holder.GetAbility<Dash>());
        // Replacing the array shows GetAbility searches the abilities field: dash is still
        // attached but is no longer found.
        holder.abilities = new[] { walk };
        Assert.Null(holder.GetAbility<Dash>());
    }

    [Fact]
    public void AbilityPassesRunInOrderEachInItsOwnLoopAndOnlyWhenPermitted()
    {
        var go = new GameObject();
        // Kept inactive until every label and the fixed flag are set, so whatever runs on
        // activation sees them all.
        go.SetActive(false);
        go.AddComponent<Probe>().label = "a";
        var b = go.AddComponent<Probe>();
        b.label = "b";
        var c = go.AddComponent<Probe>();
        c.label = "fixed";
        c.isFixedUpdate = true;
        go.AddComponent<AbilityHolder<Probe>>();
        go.SetActive(true);
        // Cleared after activation, so only the passes of the frames below are compared.
        Probe.log.Clear();

        Engine.Frame(0.02f);
        // The fixed ability runs its three passes first; the ordinary ones then go pass by pass, a
        // and b both finishing a pass before the next starts.
        Assert.Equal(new[] { "fixed early", "fixed process", "fixed late", "a early", "b early", "a process", "b process", "a late", "b late" }, Probe.log);

        Probe.log.Clear();
        // Withdrawing permission drops all three of b's passes. The shorter frame also shows no
        // fixed entries.
        b.PermitAbility(false);
        Engine.Frame(0.01f);
        Assert.Equal(new[] { "a early", "a process", "a late" }, Probe.log);
    }

    [Fact]
    public void PlayerAbilityHolderHandsItselfAndItsPlayerToEachAbility()
    {
        var go = new GameObject();
        var abilities = new[] { go.AddComponent<PlayerAbility>(), go.AddComponent<PlayerAbility>() };
        var holder = Add<PlayerAbilityHolder>(h => h.playerId = 3, go);

        // Must be the very instance each ability holds, which Assert.Same checks below.
        var player = ReInput.players.GetPlayer(3);
        Assert.Equal(3, player.id);
        Assert.All(abilities, a =>
        {
            Assert.Same(holder, a.player);
            Assert.Same(holder, a.character);
            Assert.Same(player, a.input);
        });
    }
}
