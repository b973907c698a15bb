// Stand-in for the console game: the order of screens in one run, from the diary menu through
// the inn, the chosen dungeon's floors and its end, back to the inn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GameStandIn
{
    public class Scene
    {
        public string Name;
        public double Seconds;
        public Bitmap Image;
        /// <summary>The image darkens from as-is to black over the scene.</summary>
        public bool FadeOut;
        /// <summary>The scene lasts until the player presses a key.</summary>
        public bool WaitForKey;

        /// <summary>The frame at t seconds into the scene; the caller disposes it.</summary>
        public Bitmap Frame(double t)
        {
            return FadeOut
                ? GameScreens.Darken(Image, (float)Math.Max(0, 1 - t / Seconds))
                : new Bitmap(Image);
        }
    }

    public static class GameRun
    {
        public const double FadeSeconds = 0.3;
        public const double BannerSeconds = 1.5;

        /// <summary>Each dungeon's floors in order (number 0: an area shown by name alone) and its last floor.</summary>
        public static (List<(int number, string name)> floors, int final) Dungeon(string dungeon)
        {
            switch (dungeon)
            {
                case "tm": return (TableMountain(), 30);
                case "syoku": return (Numbered(25, "食神のほこら"), 25);
                case "kakejiku": return (Numbered(16, "掛軸裏の洞窟"), 16);
                case "fei": return (Numbered(99, "フェイの最終問題"), 99);
                default: throw new ArgumentException("dungeon: tm, syoku, kakejiku or fei");
            }
        }

        static List<(int, string)> Numbered(int count, string name) =>
            Enumerable.Range(1, count).Select(i => (i, name)).ToList();

        static List<(int, string)> TableMountain()
        {
            var names = new[]
            {
                "杉並の旧街道", "杉並の旧街道", "山間渓流", "山間渓流", "天馬峠", "天馬峠", "山頂の森林", "ネブリ山廃坑", "ネブリ山廃坑",
                "断崖の岩屋", "断崖の岩屋", "山霊の洞窟", "山霊の洞窟", "山霊の洞窟", "瀑布湿原", "瀑布湿原",
                "テーブルマウンテン", "テーブルマウンテン", "テーブルマウンテン", "テーブルマウンテン", "テーブルマウンテン",
                "テーブルマウンテン", "テーブルマウンテン", "テーブルマウンテン", "テーブルマウンテン",
                "ムゲン幽谷", "幻魔の試練", "竜哭の試練", "最後の試練", "最後の試練",
            };
            var areasAfter = new Dictionary<int, string[]>
            {
                { 4, new[] { "竹林の村" } }, { 7, new[] { "山頂の町" } }, { 9, new[] { "二面地蔵の谷" } }, { 14, new[] { "奇岩谷" } },
                { 21, new[] { "地下水脈の村" } }, { 29, new[] { "太陽の大地", "黄金都市", "虹の根もと" } },
            };
            var list = new List<(int, string)>();
            for (int i = 1; i <= names.Length; i++)
            {
                list.Add((i, names[i - 1]));
                if (areasAfter.TryGetValue(i, out var areas)) list.AddRange(areas.Select(a => (0, a)));
            }
            return list;
        }

        /// <summary>
        /// The whole run: the diary menu, the inn, floors 1 to floorCount (with the areas between
        /// them), the dungeon's end when its last floor is reached, and the return to the inn.
        /// </summary>
        public static List<Scene> Build(string dungeon, int floorCount, string menu = "new", double mapSeconds = 2)
        {
            var (all, final) = Dungeon(dungeon);
            var scenes = new List<Scene>
            {
                new Scene { Name = "menu", Seconds = 2, Image = GameScreens.DiaryMenu(menu), WaitForKey = true },
            };
            Bitmap last = scenes[0].Image;
            void Enter(int number, string name, string status, string message = null)
            {
                scenes.Add(new Scene { Name = "fade", Seconds = FadeSeconds, Image = last, FadeOut = true });
                scenes.Add(new Scene { Name = $"banner {number} {name}", Seconds = BannerSeconds, Image = GameScreens.Banner(number, name) });
                last = GameScreens.Map(status, number * 7919 + name.Length, message);
                scenes.Add(new Scene { Name = $"map {number} {name}", Seconds = mapSeconds, Image = last });
            }

            Enter(0, "渓谷の宿場", "渓谷の宿場  Lv 1  HP 15/15  0G");
            int lv = 1, previous = 0;
            foreach (var (number, name) in all)
            {
                if (number == 0 ? previous >= floorCount : number > floorCount) break;
                if (number > 0) { previous = number; lv = 1 + number / 3; }
                Enter(number, name, number > 0 ? $"{number}F  Lv{lv}  HP {10 + lv * 5}/{10 + lv * 5}  {number * 37}G" : name);
            }
            var endStatus = $"{previous}F  Lv{lv}  HP {10 + lv * 5}/{10 + lv * 5}  {previous * 37}G";
            if (previous >= final)
            {
                switch (dungeon)
                {
                    case "tm":
                        scenes.Add(new Scene { Name = "next", Seconds = 2, Image = last = GameScreens.NextWindow(endStatus) });
                        scenes.Add(new Scene { Name = "dark", Seconds = 1, Image = last = GameScreens.Darken(last, 0) });
                        break;
                    case "syoku":
                        scenes.Add(new Scene { Name = "naoki", Seconds = 2, Image = last = GameScreens.Map(endStatus, 1, "ナオキ「よくぞ　ここまで　来たな！") });
                        break;
                    case "kakejiku":
                        scenes.Add(new Scene { Name = "gaibara", Seconds = 2, Image = last = GameScreens.Map(endStatus, 2, "ガイバラ「見事だ　よくやったぞ。") });
                        break;
                    case "fei":
                        Enter(0, "フェイの最終問題", "フェイの最終問題  クリア");
                        break;
                }
            }
            Enter(0, "渓谷の宿場", "渓谷の宿場  Lv 1  HP 15/15  0G");
            return scenes;
        }
    }
}
