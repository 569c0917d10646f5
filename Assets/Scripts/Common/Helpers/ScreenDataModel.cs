/*
 * Reads the current screen from Unity on each access and derives classifications from it. Diagonal
 * is the pixel diagonal divided by dots per inch, which gives inches. It decides SMALL or BIG. The
 * width-to-height ratio decides NARROW or WIDE, and ScreenRatioLerpParameter maps that ratio onto
 * the 4:3 to 16:9 range.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
    public class ScreenDataModel {

        public const float SCREEN_DIAGONAL_BORDER = 5.5f;
        public const float RATIO_16_9 = 16 / 9f;
        public const float RATIO_4_3 = 4 / 3f;
        /// <summary>
        /// Lies between RATIO_4_3 and RATIO_16_9.
        /// </summary>
        public const float SCREEN_RATIO_BORDER = 1.5555556f;

        public float Dpi {
            get {
                return Screen.dpi;
            }
        }

        /// <summary>
        /// A new struct is built on each read, so Diagonal reads the screen size twice per call.
        /// </summary>
        public Resolution Resolution {
            get {
                return new Resolution() {
                    width = Screen.width,
                    height = Screen.height
                };
            }
        }

        public float Diagonal {
            get {
                // Unity reports a dpi of 0 when it cannot tell, so this returns 0 instead of
                // dividing by zero.
                if (Mathf.Approximately(Dpi, 0f)) {
                    return 0;
                } else {
                    // For example, 1080 x 1920 at 400 dpi gives about 2202.9 / 400 = 5.51 inches,
                    // just above the 5.5 border, so it counts as BIG.
                    return Mathf.Sqrt(Mathf.Pow(Resolution.width, 2) + Mathf.Pow(Resolution.height, 2)) / Dpi;
                }
            }
        }

        public ScreenClassification ScreenClassification {
            get {
                // An unknown size, where Diagonal is 0, is classified as SMALL.
                if (Diagonal <= 0) {
                    return ScreenClassification.SMALL;
                }

                return Diagonal > SCREEN_DIAGONAL_BORDER ? ScreenClassification.BIG : ScreenClassification.SMALL;
            }
        }

        public float Ratio
        {
            get
            {
                // Portrait resolutions give a ratio below 1 and so classify as NARROW.
                return Resolution.width / (float)Resolution.height;
            }
        }

        public ScreenWidthClassification ScreenWidthClassification {
            get {
                return Ratio > SCREEN_RATIO_BORDER
                    ? ScreenWidthClassification.WIDE
                    : ScreenWidthClassification.NARROW;
            }
        }

        public float ScreenRatioLerpParameter {
            get {
                // Not clamped: 4:3 gives 0 and 16:9 gives 1, an 18:9 screen at ratio 2.0 gives
                // 1.5, and portrait ratios give negative values.
                return (Ratio - RATIO_4_3) / (RATIO_16_9 - RATIO_4_3);
            }
        }
    }
}
