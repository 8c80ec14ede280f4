/*
 * Holds fixed palettes of opaque colors used as test cards, and GetCards maps a CardsType value to
 * one of them. Each palette is a static readonly array, so GetCards hands out the shared field
 * itself rather than a copy, and every caller sees the same instance. Every entry uses alpha 255.
 */
using Avalonia.Media;

using System.Runtime.Serialization;

namespace CalibrateInstrument.Models
{
    [DataContract]
    internal class ColorCards
    {
        /// <summary>
        /// Picks the palette with a switch expression. Any CardsType value not listed, including an
        /// integer cast to CardsType, yields a new empty array instead of throwing.
        /// </summary>
        internal static Color[] GetCards(CardsType cardsType)
        {
            return cardsType switch
            {
                CardsType.WRGB => WRGB,
                CardsType.WCMY => WCMY,
                CardsType.Nine => NineCards,
                CardsType.ThirtyTwo => ThirtyTwoCards,
                CardsType.GrayScales => GrayScales32,
                _ => [],
            };
        }

        /// <summary>
        /// Four cards: white, then red, green and blue, in that order.
        /// </summary>
        public static readonly Color[] WRGB =
        [
            Colors.White, Colors.Red, Colors.Green, Colors.Blue,
        ];

        /// <summary>
        /// White plus the three secondaries: cyan, magenta and yellow.
        /// </summary>
        public static readonly Color[] WCMY =
        [
            Colors.White, Colors.Cyan, Colors.Magenta, Colors.Yellow,
        ];

        /// <summary>
        /// Nine cards: white, two grays at levels 150 and 32, then the three primaries and the
        /// three secondaries.
        /// </summary>
        public static readonly Color[] NineCards =
        [
            Colors.White, new Color(255,150,150,150),
            new Color(255,32,32,32), Colors.Red, Colors.Green, Colors.Blue,
            Colors.Cyan, Colors.Magenta, Colors.Yellow,
        ];

        /// <summary>
        /// Thirty-two cards: 18 chromatic colors given by RGB value, then eight neutrals from white
        /// through 220, 180, 150, 100, 64 and 32 to black, then the six primaries and secondaries.
        /// </summary>
        public static readonly Color[] ThirtyTwoCards = 
        [
            new Color(255,117,83,71), new Color(255,221,120,51),
            new Color(255,231,155,44), new Color(255,241,190,22),
            new Color(255,192,149,127), new Color(255,167,61,58),
            new Color(255,98,107,67), new Color(255,172,184,60),
            new Color(255,87,148,71), new Color(255,92,127,159),
            new Color(255,108,193,171), new Color(255,0,145,166),
            new Color(255,128,136,179), new Color(255,62,102,172),
            new Color(255,28,74,148), new Color(255,189,87,100),
            new Color(255,88,64,110), new Color(255,179,93,154),
            Colors.White, new Color(255,220,220,220),
            new Color(255,180,180,180), new Color(255,150,150,150),
            new Color(255,100,100,100), new Color(255,64,64,64),
            new Color(255,32,32,32), Colors.Black, Colors.Red,
            Colors.Green, Colors.Blue, Colors.Cyan, Colors.Magenta,
            Colors.Yellow
        ];

        /// <summary>
        /// Three neutral levels: 220, 64 and 0. GetCards has no case that returns this array.
        /// </summary>
        public static readonly Color[] TestCards = 
        [
            new Color(255,220,220,220),
            new Color(255,64,64,64),
            new Color(255,0,0,0),
        ];


        /// <summary>
        /// Thirty-two gray levels from 0 to 255 with uneven spacing. Steps are 5 from 0 to 10, from
        /// 90 to 130 and from 250 to 255, and 10 everywhere else.
        /// </summary>
        public static readonly Color[] GrayScales32 =
        [
            new Color(255,0,0,0),
            new Color(255,5,5,5),
            new Color(255,10,10,10),
            new Color(255,20,20,20),
            new Color(255,30,30,30),
            new Color(255,40,40,40),
            new Color(255,50,50,50),
            new Color(255,60,60,60),
            new Color(255,70,70,70),
            new Color(255,80,80,80),
            new Color(255,90,90,90),
            new Color(255,95,95,95),
            new Color(255,100,100,100),
            new Color(255,105,105,105),
            new Color(255,110,110,110),
            new Color(255,115,115,115),
            new Color(255,120,120,120),
            new Color(255,125,125,125),
            new Color(255,130,130,130),
            new Color(255,140,140,140),
            new Color(255,150,150,150),
            new Color(255,160,160,160),
            new Color(255,170,170,170),
            new Color(255,180,180,180),
            new Color(255,190,190,190),
            new Color(255,200,200,200),
            new Color(255,210,210,210),
            new Color(255,220,220,220),
            new Color(255,230,230,230),
            new Color(255,240,240,240),
            new Color(255,250,250,250),
            new Color(255,255,255,255),
        ];
    }
}
