/*
 * Checks game rules inside the test process rather than through the host. Some tests build objects
 * directly and set private fields by reflection or C_Scene.f_Set; others go through C_db with a
 * fresh prefs file. The prefs location is a process-wide environment variable, so f_WithFreshPrefs
 * swaps it around each such test and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyraTo.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's rules, run in this process: colour conversion, saved levels, the level buttons, clients
/// per level, the timer, the order's shape and the result screen's buttons.
/// </summary>
public class C_RuleTests
{
    /// <summary>
    /// Runs the action with PlayerPrefs pointed at a fresh file, then points them back.
    /// </summary>
    private static void f_WithFreshPrefs(Action _action)
    {
        // The old value is kept so the finally block can restore it even when an assertion inside
        // the action throws.
        string _old = Environment.GetEnvironmentVariable("CAFE_PLAYERPREFS");
        Environment.SetEnvironmentVariable("CAFE_PLAYERPREFS", C_HostRun.f_NewPrefs());
        try { _action(); }
        finally { Environment.SetEnvironmentVariable("CAFE_PLAYERPREFS", _old); }
    }

    /// <summary>
    /// Depth-first search from _root, root included; returns the first transform with the name, or
    /// null if there is none.
    /// </summary>
    private static Transform f_Find(Transform _root, string _name)
    {
        if (_root.gameObject.name == _name) return _root;
        for (int i = 0; i < _root.childCount; i++)
        {
            Transform _found = f_Find(_root.GetChild(i), _name);
            if (_found != null) return _found;
        }
        return null;
    }

    [Fact]
    public void ColourBecomesHexWithoutAlpha()
    {
        // Each channel is scaled to 255 and cut to a whole number, so 0.5 gives 127, hex 7F; the
        // alpha of 0.3 is left out.
        Assert.Equal("#FF7F00", Extra.GetColorConversion(new Color(1, 0.5f, 0, 0.3f)));
        Assert.Equal("#7F7F7F", Extra.GetColorConversion(Color.gray));
    }

    [Fact]
    public void InitStartsEveryModeAtZero()
    {
        // Init on a fresh file sets all four modes to 0 completed levels.
        f_WithFreshPrefs(() =>
        {
            C_db.f_Init();
            for (int i = 0; i < 4; i++) Assert.Equal(0, C_db.f_Get((C_Enums.GameMode)i));
        });
    }

    [Fact]
    public void SetKeepsOnlyAHigherLevelPerMode()
    {
        f_WithFreshPrefs(() =>
        {
            C_db.f_Init();
            // A later lower value, 3, does not replace 5, and setting one mode leaves the others
            // at 0.
            C_db.f_Set(C_Enums.GameMode.IceCream, 5);
            C_db.f_Set(C_Enums.GameMode.IceCream, 3);
            C_db.f_Set(C_Enums.GameMode.IceCream, 5);
            C_db.f_Set(C_Enums.GameMode.Dradetec, 2);
            Assert.Equal(5, C_db.f_Get(C_Enums.GameMode.IceCream));
            Assert.Equal(2, C_db.f_Get(C_Enums.GameMode.Dradetec));
            Assert.Equal(0, C_db.f_Get(C_Enums.GameMode.Cake));
            Assert.Equal(0, C_db.f_Get(C_Enums.GameMode.Cocktail));
        });
    }

    [Fact]
    public void LevelSlotsShowDoneCurrentLockedAndLabels()
    {
        f_WithFreshPrefs(() =>
        {
            C_Scene _scene = new C_Scene();
            _scene.f_Build();
            C_Level.f_Init();
            // Cocktail saved at 9 and shown on page index 1, which holds levels 9 to 16: slot 1
            // (level 9) is done, slot 2 (level 10) is the open level with neither mark, and slot 3
            // is locked.
            C_db.f_Set(C_Enums.GameMode.Cocktail, 9);
            _scene.mc_SelectLevels.f_Set(C_Enums.GameMode.Cocktail, 1);
            Transform _root = _scene.mc_SelectLevels.transform.parent;
            bool f_Active(string _name) => f_Find(_root, _name).gameObject.activeSelf;
            string f_Sprite(string _name) => f_Find(_root, _name).GetComponent<SpriteRenderer>().sprite.name;

            Assert.True(f_Active("level_1_completed"));
            Assert.False(f_Active("level_1_lock"));
            Assert.False(f_Active("level_2_completed"));
            Assert.False(f_Active("level_2_lock"));
            Assert.True(f_Active("level_3_lock"));
            // Level 9 needs one digit, so its tens sprite is hidden; level 10 shows tens 1 and
            // ones 0.
            Assert.False(f_Active("level_1_number_10"));
            Assert.Equal("SelectLevels/numbers/9", f_Sprite("level_1_number_1"));
            Assert.True(f_Active("level_2_number_10"));
            Assert.Equal("SelectLevels/numbers/1", f_Sprite("level_2_number_10"));
            Assert.Equal("SelectLevels/numbers/0", f_Sprite("level_2_number_1"));
            // On the last page the right arrow is hidden and the left one shows.
            Assert.False(f_Active("arrow_right"));
            Assert.True(f_Active("arrow_left"));
        });
    }

    [Fact]
    public void ClientsPerLevelAndTheWinCount()
    {
        C_GameLevel _gameLevel = new GameObject("rule_gameLevel").AddComponent<C_GameLevel>();
        // Level number and completed clients are private static fields, so they are set by
        // reflection with a null target.
        FieldInfo _level = typeof(C_GameLevel).GetField("m_levelNumber", BindingFlags.Static | BindingFlags.NonPublic);
        FieldInfo _completed = typeof(C_GameLevel).GetField("m_clientsCompleted", BindingFlags.Static | BindingFlags.NonPublic);
        // Pairs of level and expected quota at the edges of each group: levels 0 and 2 take 2
        // clients, 3 and 7 take 3, 8 and 12 take 4, 13 and 14 take 5, 15 takes 6, and 16 takes 0.
        int[,] _clients = { { 0, 2 }, { 2, 2 }, { 3, 3 }, { 7, 3 }, { 8, 4 }, { 12, 4 }, { 13, 5 }, { 14, 5 }, { 15, 6 }, { 16, 0 } };
        for (int i = 0; i < _clients.GetLength(0); i++)
        {
            _level.SetValue(null, _clients[i, 0]);
            Assert.Equal(_clients[i, 1], _gameLevel.f_GetMaxClients());
            // The order being finished wins the level when it is the last client of the quota.
            _completed.SetValue(null, _clients[i, 1] - 1);
            // For level 16 the quota is 0, so the count is set to -1 and the check must be false.
            Assert.Equal(_clients[i, 1] > 0, _gameLevel.f_CheckClientsCompleted());
            // Two short of the quota never wins.
            _completed.SetValue(null, _clients[i, 1] - 2);
            Assert.False(_gameLevel.f_CheckClientsCompleted());
        }
    }

    [Fact]
    public void TimerTimePerModeAndLevelAndItsDigits()
    {
        C_Timer _timer = new GameObject("rule_timer").AddComponent<C_Timer>();
        SpriteRenderer[] _digits = Enumerable.Range(0, 4).Select(i => new GameObject("rule_digit" + i).AddComponent<SpriteRenderer>()).ToArray();
        // The digit sprites share one name prefix, so the check below reads each shown digit back
        // by cutting that prefix off.
        C_Scene.f_Set(_timer, "mm_numbers", C_Scene.f_Sprites("rule/number_", 10));
        C_Scene.f_Set(_timer, "mh_timer", _digits);
        // Times for Cake level 2, Cocktail level 15, IceCream level 2 and Dradetec level 15; level
        // 16 gets 0.
        Assert.Equal(190f, _timer.f_GetMaxTime(C_Enums.GameMode.Cake, 2));
        Assert.Equal(240f, _timer.f_GetMaxTime(C_Enums.GameMode.Cocktail, 15));
        Assert.Equal(285f, _timer.f_GetMaxTime(C_Enums.GameMode.IceCream, 2));
        Assert.Equal(360f, _timer.f_GetMaxTime(C_Enums.GameMode.Dradetec, 15));
        Assert.Equal(0f, _timer.f_GetMaxTime(C_Enums.GameMode.Cake, 16));
        // The digits read minutes and seconds: 285 s shows 04:45, 605 s shows 10:05, and 59.2 s
        // rounds up to 01:00.
        foreach ((float _time, string _shown) in new[] { (285f, "0445"), (605f, "1005"), (59.2f, "0100") })
        {
            _timer.f_SetMaxTime(_time);
            _timer.f_SetSpritesTimer();
            Assert.Equal(_shown, string.Concat(_digits.Select(d => d.sprite.name.Substring("rule/number_".Length))));
        }
    }

    [Fact]
    public void OrderShapePerDish()
    {
        Dictionary<int, object> _order = C_OrderItem.md_OrderItem;
        // Orders are random, so each dish is made 30 times; _order is read once, so each call must
        // refill that same dictionary.
        for (int n = 0; n < 30; n++)
        {
            C_OrderItem.f_MakeOrder(0, 0);
            Assert.Equal(5, _order.Count);
            // Cake: key 3 holds six toppings alternating between two different types, and key 4 is
            // from 0 to 6.
            List<Toppings> _toppings = (List<Toppings>)_order[3];
            Assert.Equal(6, _toppings.Count);
            Assert.NotEqual(_toppings[0].m_idType, _toppings[1].m_idType);
            Assert.All(_toppings.Select((t, i) => (t, i)), p => Assert.Equal(_toppings[p.i % 2].m_idType, p.t.m_idType));
            Assert.InRange((int)_order[4], 0, 6);

            C_OrderItem.f_MakeOrder(1, 0);
            Assert.Equal(5, _order.Count);
            // Cocktail: key 2 is from 0 to 5 and key 4 from 0 to 4.
            Assert.InRange((int)_order[2], 0, 5);
            Assert.InRange((int)_order[4], 0, 4);

            C_OrderItem.f_MakeOrder(2, 0);
            foreach (int _key in new[] { 1, 2 })
            {
                // Ice cream: keys 1 and 2 each hold three strictly rising values no higher than 4.
                int[] _three = (int[])_order[_key];
                Assert.True(_three.Length == 3 && _three[0] < _three[1] && _three[1] < _three[2] && _three[2] <= 4);
            }
            _toppings = (List<Toppings>)_order[3];
            Assert.Equal(6, _toppings.Count);
            // Six toppings of exactly two types, and decorations of three different types, each id
            // from 0 to 2.
            Assert.Equal(2, _toppings.Select(t => t.m_idType).Distinct().Count());
            List<Decorations> _decorations = (List<Decorations>)_order[4];
            Assert.Equal(3, _decorations.Select(d => d.m_idType).Distinct().Count());
            Assert.All(_decorations, d => Assert.InRange(d.m_idDecoration, 0, 2));
        }
        // Mode 3 leaves the dictionary empty.
        C_OrderItem.f_MakeOrder(3, 0);
        Assert.Empty(_order);
    }

    [Fact]
    public void ResultScreenButtons()
    {
        C_GameResultMenu _menu = new GameObject("rule_result").AddComponent<C_GameResultMenu>();
        GameObject _replay = new GameObject("rule_replay"), _next = new GameObject("rule_next"), _levels = new GameObject("rule_levels");
        C_Scene.f_Set(_menu, "mh_butReplay", _replay);
        C_Scene.f_Set(_menu, "mh_butNextLevel", _next);
        C_Scene.f_Set(_menu, "mh_butGoSelectLevel", _levels);
        // Each case is level, win, replay shown, next shown: a win on level 3 offers next, a win
        // on level 15 offers neither, a loss offers replay, and the level list always shows.
        foreach ((int _level, bool _win, bool _showReplay, bool _showNext) in new[] { (3, true, false, true), (15, true, false, false), (15, false, true, false) })
        {
            _menu.f_SetButtons(_level, _win);
            Assert.Equal((_showReplay, _showNext, true), (_replay.activeSelf, _next.activeSelf, _levels.activeSelf));
        }
    }
}
