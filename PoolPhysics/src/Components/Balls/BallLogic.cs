/*
 * Keeps a list of the hits a ball has made, each tagged with a target type. Ball and band counts
 * are derived by scanning that list, Zero empties it, and Serialize writes it out as a JSON array
 * under the key History.
 */
using System;
using System.Collections.Generic;

using PoolPhysics.Balls;

namespace PoolPhysics.Components.Balls {
    public class BallLogic : IJSONSerializable {
        public List<BallHistoryHit> hitHistory = new List<BallHistoryHit>();

        /// <summary>
        /// The count is recomputed by a full scan on each read. For example, a history of BALL,
        /// BAND, BALL gives 2 here and 1 for HitBandCount.
        /// </summary>
        public int HitBallCount {
            get {
                int tmpCount = 0;
                for(int i=0; i<hitHistory.Count; i++) {
                    if(hitHistory[i].HitType == HitTargetTypes.BALL)
                        tmpCount++;
                }
                return tmpCount;
            }
        }

        public int HitBandCount {
            get {
                int tmpCount = 0;
                for(int i=0; i<hitHistory.Count; i++) {
                    if(hitHistory[i].HitType == HitTargetTypes.BAND)
                        tmpCount++;
                }
                return tmpCount;
            }
        }

        public void Zero() {
            hitHistory.Clear();
        }

        public JSON Serialize() {
            JSON retJson = new JSON();
            JSON historyJson = new JSON(JSON.Type.ARRAY);
            foreach(BallHistoryHit hit in hitHistory) {
                historyJson.Add(hit.Serialize());
            }
            retJson["History"] = historyJson;
            return retJson;
        }
    }
}
