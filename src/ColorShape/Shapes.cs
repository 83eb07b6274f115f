/*
 * Builds and caches lists of Shape enum values that set which shapes may appear at each stage of
 * play, and picks random shapes from them. Every list comes from AllShapes, the full enum, by
 * removing an exclusion set. Each list is built on first access and then kept in a static field
 * for the life of the process. PlayableShapes maps a gates row number to one of the level lists,
 * and GetRandom draws from that list through the GetRandomElement extension in Utils. The
 * exclusion sets shrink from level 1 to level 10, so each later level offers every shape of the
 * earlier one plus a few more.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ColorShape
{
    public static class Shapes
    {
        /// <summary>
        /// Each field caches one lazily built list, and null means it is not built yet.
        /// PlayableShapesLevel1 stores its list in mPlayableShapesEasy, and PlayableShapesLevel10
        /// stores its list in mPlayableShapesVeryHard.
        /// </summary>
        private static List<Shape> mAllShapes;
        private static List<Shape> mOldPlayableShapes;
        private static List<Shape> mPlayableShapesTuto;
        private static List<Shape> mPlayableShapesEasy;
        private static List<Shape> mPlayableShapesMedium;
        private static List<Shape> mPlayableShapesHard;
        private static List<Shape> mPlayableShapesVeryHard;
        private static List<Shape> mRotatableShapes;
        private static List<Shape> mPlayableShapesLevel2;
        private static List<Shape> mPlayableShapesLevel3;
        private static List<Shape> mPlayableShapesLevel4;
        private static List<Shape> mPlayableShapesLevel5;
        private static List<Shape> mPlayableShapesLevel6;
        private static List<Shape> mPlayableShapesLevel7;
        private static List<Shape> mPlayableShapesLevel8;
        private static List<Shape> mPlayableShapesLevel9;

        public static List<Shape> AllShapes
        {
            get
            {
                if (mAllShapes == null)
                {
                    // Enum.GetValues returns the values sorted by their underlying numeric value,
                    // and Where keeps that order, so every derived list shares it.
                    mAllShapes = Enum.GetValues(typeof(Shape))
                        .OfType<Shape>()
                        .ToList();
                }
                // Every call returns the same List instance, and every other list here is filtered
                // from it. A caller that adds to or removes from it changes any list not yet
                // built, but not lists already cached.
                return mAllShapes;
            }
        }

        public static List<Shape> OldPlayableShapes
        {
            get
            {
                if (mOldPlayableShapes == null)
                {
                    // Because the lists name exclusions rather than inclusions, any Shape member
                    // not named in a set is kept. A new enum value therefore appears in this list
                    // and every level list unless it is added to their exclusion sets.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                    };
                    // Has the same members as PlayableShapesLevel7, everything except Heptagon,
                    // Octagon, Nonagon and Decagon, but is held in its own cached list.
                    mOldPlayableShapes = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mOldPlayableShapes;
            }
        }

        public static List<Shape> PlayableShapesTuto
        {
            get
            {
                if (mPlayableShapesTuto == null)
                {
                    // This is the Level1 set minus Trigon, the smallest set defined here.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Pentagram,
                        Shape.Clubs,
                        Shape.Diamond,
                        Shape.Heart,
                        Shape.Spades,
                        Shape.Cross,
                        Shape.DiagonalCross,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                        Shape.Trigon,
                    };
                    mPlayableShapesTuto = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesTuto;
            }
        }

        public static List<Shape> PlayableShapesLevel1
        {
            get
            {
                // Used for rows below 10, which includes zero and negative row numbers.
                if (mPlayableShapesEasy == null)
                {
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Pentagram,
                        Shape.Clubs,
                        Shape.Diamond,
                        Shape.Heart,
                        Shape.Spades,
                        Shape.Cross,
                        Shape.DiagonalCross,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                    };
                    mPlayableShapesEasy = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesEasy;
            }
        }

        public static List<Shape> PlayableShapesLevel2
        {
            get
            {
                if (mPlayableShapesLevel2 == null)
                {
                    // Compared with Level1, Heart and Cross are no longer excluded.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Pentagram,
                        Shape.Clubs,
                        Shape.Diamond,
                        Shape.Spades,
                        Shape.DiagonalCross,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                    };
                    mPlayableShapesLevel2 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel2;
            }
        }

        public static List<Shape> PlayableShapesLevel3
        {
            get
            {
                if (mPlayableShapesLevel3 == null)
                {
                    // Clubs and Diamond come back compared with Level2.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Pentagram,
                        Shape.Spades,
                        Shape.DiagonalCross,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                    };
                    mPlayableShapesLevel3 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel3;
            }
        }

        public static List<Shape> PlayableShapesLevel4
        {
            get
            {
                if (mPlayableShapesLevel4 == null)
                {
                    // DiagonalCross comes back compared with Level3.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Pentagram,
                        Shape.Spades,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                    };
                    mPlayableShapesLevel4 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel4;
            }
        }

        public static List<Shape> PlayableShapesLevel5
        {
            get
            {
                if (mPlayableShapesLevel5 == null)
                {
                    // Spades comes back, leaving Pentagon, Pentagram, Heptagon, Octagon, Nonagon
                    // and Decagon excluded.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Pentagram,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                    };
                    mPlayableShapesLevel5 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel5;
            }
        }

        public static List<Shape> PlayableShapesLevel6
        {
            get
            {
                if (mPlayableShapesLevel6 == null)
                {
                    // Pentagram comes back.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Pentagon,
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon
                    };
                    mPlayableShapesLevel6 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel6;
            }
        }

        public static List<Shape> PlayableShapesLevel7
        {
            get
            {
                if (mPlayableShapesLevel7 == null)
                {
                    // Pentagon comes back, which gives the same membership as OldPlayableShapes.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Heptagon,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon
                    };
                    mPlayableShapesLevel7 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel7;
            }
        }

        public static List<Shape> PlayableShapesLevel8
        {
            get
            {
                if (mPlayableShapesLevel8 == null)
                {
                    // Heptagon comes back.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon
                    };
                    mPlayableShapesLevel8 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel8;
            }
        }

        public static List<Shape> PlayableShapesLevel9
        {
            get
            {
                if (mPlayableShapesLevel9 == null)
                {
                    // Octagon comes back.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Nonagon,
                        Shape.Decagon
                    };
                    mPlayableShapesLevel9 = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesLevel9;
            }
        }

        public static List<Shape> PlayableShapesLevel10
        {
            get
            {
                // Only Decagon remains excluded, so PlayableShapes returns a list holding Decagon
                // only from row 100 on, through AllShapes.
                if (mPlayableShapesVeryHard == null)
                {
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Decagon
                    };
                    mPlayableShapesVeryHard = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mPlayableShapesVeryHard;
            }
        }

        public static List<Shape> RotatableShapes
        {
            get
            {
                if (mRotatableShapes == null)
                {
                    // This list is not part of the level progression. It drops Circle, the two
                    // cross shapes and Octagon through Decagon, but keeps Heptagon and Trigon.
                    var excludedShapes = new List<Shape>
                    {
                        Shape.Circle,
                        Shape.Octagon,
                        Shape.Nonagon,
                        Shape.Decagon,
                        Shape.Cross,
                        Shape.DiagonalCross,
                    };
                    mRotatableShapes = AllShapes.Where(c => !excludedShapes.Contains(c)).ToList();
                }
                return mRotatableShapes;
            }
        }

        /// <summary>
        /// After the first ten rows, the tier changes every five rows. Rows below 10 get Level1,
        /// 10–14 get Level2, and so on up to 45–49 for Level9; 50–99 get Level10, and 100 or more
        /// get AllShapes. For example, 37 fails every test up to &lt; 35 and passes &lt; 40, so it
        /// returns Level7.
        /// </summary>
        public static List<Shape> PlayableShapes(int gatesRowNumber)
        {
            if (gatesRowNumber < 10)
            {
                return PlayableShapesLevel1;
            }
            else if (gatesRowNumber < 15)
            {
                return PlayableShapesLevel2;
            }
            else if (gatesRowNumber < 20)
            {
                return PlayableShapesLevel3;
            }
            else if (gatesRowNumber < 25)
            {
                return PlayableShapesLevel4;
            }
            else if (gatesRowNumber < 30)
            {
                return PlayableShapesLevel5;
            }
            else if (gatesRowNumber < 35)
            {
                return PlayableShapesLevel6;
            }
            else if (gatesRowNumber < 40)
            {
                return PlayableShapesLevel7;
            }
            else if (gatesRowNumber < 45)
            {
                return PlayableShapesLevel8;
            }
            else if (gatesRowNumber < 50)
            {
                return PlayableShapesLevel9;
            }
            else if (gatesRowNumber < 100)
            {
                return PlayableShapesLevel10;
            }
            else
            {
                return AllShapes;
            }
        }

        public static bool IsRotatingShape(Shape shape)
        {
            // This is a linear search over the cached rotatable list, and the first call builds
            // that list.
            return RotatableShapes.Contains(shape);
        }

        public static Shape GetRandom()
        {
            // Ignores progression and always draws from OldPlayableShapes; Symbol's parameterless
            // constructor relies on this.
            return OldPlayableShapes.GetRandomElement();
        }

        public static Shape GetRandom(int gatesRowNumber)
        {
            // Every level list contains Circle, so the list is not empty and GetRandomElement
            // returns a real shape rather than default(Shape).
            var playableColors = PlayableShapes(gatesRowNumber);
            return playableColors.GetRandomElement();
        }
    }
}
