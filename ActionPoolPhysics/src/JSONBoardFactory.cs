/*
 * Builds a Board from one JSON layout. CreateBoard reads the world settings first, then makes a
 * cue, then adds the balls and finally the table objects. ParseCollection turns each list entry
 * into an object through a parser for its kind, and ParseTableObject picks a parser by the entry's
 * "Type" string. The parsers share helpers for areas, circles, polygons, vectors, matrices and the
 * effect-layer, health and cooldown parts. Missing keys mostly fall back to a default given at the
 * read, and most real numbers are rounded to roundPlaces.
 */
using System;
using PoolPhysics;
using PoolPhysics.Balls;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;
using PoolPhysics.Physics;

namespace ActionPoolPhysics
{
    /// <summary>
    /// Keeps the layout JSON from construction and parses it again on every CreateBoard call, so
    /// each call returns a freshly built board.
    /// </summary>
    internal class JSONBoardFactory : IBoardFactory
    {
        private Random random;
        /// <summary>
        /// The whole layout; CreateBoard reads its "World", "Balls" and "TableObjects" keys.
        /// </summary>
        private JSON mainJson;
        /// <summary>
        /// Every numeric input is rounded to five decimal places, so 0.1234567 is read as 0.12346.
        /// </summary>
        private int roundPlaces = 5;
        public JSONBoardFactory(JSON json)
        {
            random = new Random();
            mainJson = json;
        }
        /// <summary>
        /// The order is fixed: the World is built first because the cue's body and, through
        /// board.World, every ball's RigidBody are created with it.
        /// </summary>
        public Board CreateBoard()
        {
            // ParseWorld reads the block directly, so a layout must contain a World entry.
            World boardConfig = ParseWorld(mainJson["World"]);
            Cue cue = CreateCue(boardConfig);
            Board result = new Board(boardConfig, cue);
            // Balls go in before table objects, so each change event rebuilds the board lists with
            // the balls already present.
            result.Balls.Add(ParseCollection(result, mainJson["Balls"], ParseBall));
            result.TableObjects.Add(ParseCollection(result, mainJson["TableObjects"], ParseTableObject));
            return result;
        }
        /// <summary>
        /// Keeps list order, so result[i] comes from listJson.list[i]. The board is passed on so
        /// that parsers can read board.World or hand the board to objects such as Exploder.
        /// </summary>
        private T[] ParseCollection<T>(Board board, JSON listJson, Func<Board, JSON, T> parser)
        {
            // A missing list yields an empty array rather than failing.
            if (listJson == null) return new T[0];
            T[] result = new T[listJson.list.Count];
            for (int i = 0; i < listJson.list.Count; i++)
            {
                result[i] = parser(board, listJson.list[i]);
            }
            return result;
        }
        #region Parsing
        /// <summary>
        /// Only MSD is taken from the layout; every other World setting keeps the value set by the
        /// World constructor.
        /// </summary>
        private World ParseWorld(JSON json)
        {
            World resultConfig = new World();
            // The world's MSD takes the layout's "Friction" value and keeps its own default when
            // the key is absent.
            resultConfig.MSD = Math.Round(json.GetDouble("Friction", resultConfig.MSD), roundPlaces);
            return resultConfig;
        }

        /// <summary>
        /// The cue's body is built with 2.2 in the argument that ParseBall fills from "Mass". That
        /// value is fixed here and never read from the layout.
        /// </summary>
        private Cue CreateCue(World boardConfig)
        {
            RigidBody body = new RigidBody(boardConfig, 2.2f);
            return new Cue(body);
        }
        private ActionPoolPhysics.Components.Parts.EffectLayer ParseEffectLayer(JSON json)
        {
            if (json != null)
            {
                // The group is read as a double and cast to uint. A missing block and a missing
                // key both give group 0.
                uint damageGroup = (uint)json.GetDouble("EffectGroup", 0);
                return new ActionPoolPhysics.Components.Parts.EffectLayer(damageGroup);
            }
            else
                return new ActionPoolPhysics.Components.Parts.EffectLayer(0u);
        }
        private ActionPoolPhysics.Components.Parts.Health ParseHealth(JSON json)
        {
            if (json != null)
            {
                // A Hitter block that has no HitPoints key starts at 1 hit point, while a missing
                // block starts at uint.MaxValue.
                var result = new ActionPoolPhysics.Components.Parts.Health((uint)json.GetDouble("HitPoints", 1));
                return result;
            }
            // With no Hitter block the object starts at uint.MaxValue hit points.
            return new ActionPoolPhysics.Components.Parts.Health(uint.MaxValue);
        }
        private ActionPoolPhysics.Components.Parts.Cooldown ParseCooldown(JSON json)
        {
            if (json != null)
            {
                // Inside a present Cooldown block, the defaults are a 5000-tick period and no
                // ticks passed yet.
                uint cooldown = (uint)json.GetDouble("TickCooldown", 5000);
                uint passedTicks = (uint)json.GetDouble("PassedTicks", 0);
                var result = new ActionPoolPhysics.Components.Parts.Cooldown(cooldown, passedTicks);
                return result;
            }
            // With no Cooldown block the period is uint.MaxValue ticks.
            return new ActionPoolPhysics.Components.Parts.Cooldown(uint.MaxValue, 0);
        }
        /// <summary>
        /// Matches on exact, case-sensitive strings. The "Type" key must be present because .str is
        /// read without a check. "HealthBand" gives a Band wrapped with health, and "Teleporter"
        /// gives a OneWayTeleporter.
        /// </summary>
        private IIdentifiable ParseTableObject(Board board, JSON json)
        {
            string type = json["Type"].str;
            if (type == "Surface")
            {
                return ParseSurface(board, json);
            }
            if (type == "Hole")
            {
                return ParseHole(board, json);
            }
            if (type == "Band")
            {
                return ParseBand(board, json);
            }
            if (type == "HealthBand")
            {
                return ParseHealthBand(board, json);
            }
            if (type == "ForceField")
            {
                return ParseForceField(board, json);
            }
            if (type == "VectorConstForceField")
            {
                return ParseVectorConstForceField(board, json);
            }
            if (type == "Teleporter")
            {
                return ParseTeleporter(board, json);
            }
            if (type == "Exploder")
            {
                return ParseExploder(board, json);
            }
            if (type == "Trigger")
            {
                return ParseTrigger(board, json);
            }

            // An unknown Type gives null, and the null is still added to TableObjects.
            return null;
        }
        /// <summary>
        /// Builds the circle and body first, then the Ball, and then sets the fields read from the
        /// layout. Mass defaults to 1 and Power defaults to 1.
        /// </summary>
        private Ball ParseBall(Board board, JSON ballJson)
        {
            Circle circle = ParseCircle(ballJson["Circle"]);
            var mass = Math.Round(ballJson.GetDouble("Mass", 1), roundPlaces);
            RigidBody rigidBody = new RigidBody(board.World, mass);
            Ball ball = new Ball(circle, rigidBody);
            // Id has no default in this call. Casting the double to uint truncates it, so 3.7
            // becomes 3.
            ball.Id = (uint)ballJson.GetDouble("Id");
            // A missing Type is cast from -1.
            ball.BallType = (BallType)ballJson.GetInt("Type", -1);
            ball.Power = (uint)ballJson.GetInt("Power", 1);
            ball.IsEliminated = ballJson.GetBool("IsEliminated", false);
            // This relies on the JSON type converting to bool, so the block runs only when the key
            // is present.
            if (ballJson["Protections"])
            {
                // Each entry's numeric value is cast to uint and marks that protection layer as
                // set on the ball.
                foreach (JSON j in ballJson["Protections"].list)
                    ball.Protections.SetLayer((uint)j.n, true);
            }
            if (ballJson["Rotation"])
            {
                // The parsed matrix replaces the body's offsetRotation outright.
                ball.body.pd.offsetRotation = ParseMatrix(ballJson["Rotation"]);
            }
            // Set last, after the circle, body and rotation are in place.
            ball.Position = circle.Center;
            return ball;
        }
        private Surface ParseSurface(Board board, JSON surfaceJson)
        {
            var isCollidable = surfaceJson.GetBool("IsCollidable", true);
            // Friction defaults to 0.5 when the key is absent.
            var friction = Math.Round(surfaceJson.GetDouble("Friction", 0.5), roundPlaces);
            var area = ParseArea(surfaceJson["Area"]);
            var effectLayer = ParseEffectLayer(surfaceJson["EffectLayer"]);
            var id = (uint)surfaceJson.GetDouble("Id");
            // The Surface constructor does not set IsCollidable and leaves it false, so the
            // assignment below is what makes a surface collidable by default.
            var surface = new Surface(area, friction, effectLayer);
            surface.IsCollidable = isCollidable;
            surface.Id = id;
            return surface;
        }
        private ActionPoolPhysics.Components.Trigger ParseTrigger(Board board, JSON triggerJson)
        {
            var isCollidable = triggerJson.GetBool("IsCollidable", true);
            var area = ParseArea(triggerJson["Area"]);
            var effectLayer = ParseEffectLayer(triggerJson["EffectLayer"]);
            var id = (uint)triggerJson.GetDouble("Id");
            var trigger = new ActionPoolPhysics.Components.Trigger(area, effectLayer);
            trigger.IsCollidable = isCollidable;
            trigger.Id = id;
            return trigger;
        }
        private ActionPoolPhysics.Components.Exploder ParseExploder(Board board, JSON exploderJson)
        {
            var isCollidable = exploderJson.GetBool("IsCollidable", true);
            // An exploder's area is always parsed as a circle, so the block's own "Type" key is
            // never read. The circle's centre becomes the blast centre.
            Circle area = ParseCircle(exploderJson["Area"]);
            // Read as double, rounded, then narrowed to float, so the stored value can differ
            // slightly from the rounded one.
            float explosionRadius = (float)Math.Round(exploderJson.GetDouble("ExplosionRadius", 0.5), roundPlaces);
            float explosionStrength = (float)Math.Round(exploderJson.GetDouble("ExplosionStrength", 0.5), roundPlaces);
            var hitter = ParseHealth(exploderJson["Hitter"]);
            var effectLayer = ParseEffectLayer(exploderJson["EffectLayer"]);
            var id = (uint)exploderJson.GetDouble("Id");
            // The board is handed over so that a blast can loop over board.Balls at collision
            // time, not only over the balls present now.
            var exploder = new ActionPoolPhysics.Components.Exploder(area, board,
                explosionRadius,
                explosionStrength,
                hitter,
                effectLayer);
            exploder.IsCollidable = isCollidable;
            exploder.Id = id;
            return exploder;
        }
        private ActionPoolPhysics.Components.OneWayTeleporter ParseTeleporter(Board board, JSON teleporterJson)
        {
            var isCollidable = teleporterJson.GetBool("IsCollidable", true);
            // The entrance is a circle, but the exit is only a point, read with the same X/Y rule
            // as other vectors.
            var entrance = ParseCircle(teleporterJson["TeleportEntrance"]);
            var exit = ParseVector2d(teleporterJson["TeleportExit"]);
            var cooldown = ParseCooldown(teleporterJson["Cooldown"]);
            var effectLayer = ParseEffectLayer(teleporterJson["EffectLayer"]);
            var id = (uint)teleporterJson.GetDouble("Id");
            var teleporter = new ActionPoolPhysics.Components.OneWayTeleporter(entrance, exit, cooldown, effectLayer);
            teleporter.IsCollidable = isCollidable;
            teleporter.Id = id;
            return teleporter;
        }
        private Components.ForceField ParseForceField(Board board, JSON forceFieldJson)
        {
            // Strength defaults to 1 and InactivityRadius defaults to 0.08. Both are rounded like
            // every other double here.
            var strength = Math.Round(forceFieldJson.GetDouble("Strength", 1), roundPlaces);
            var inactivityRadius = Math.Round(forceFieldJson.GetDouble("InactivityRadius", 0.08), roundPlaces);
            var isCollidable = forceFieldJson.GetBool("IsCollidable", true);
            var area = ParseCircle(forceFieldJson["Area"]);
            var effectLayer = ParseEffectLayer(forceFieldJson["EffectLayer"]);
            var id = (uint)forceFieldJson.GetDouble("Id");
            var force = new Components.ForceField(area, strength, effectLayer);
            force.IsCollidable = isCollidable;
            force.Id = id;
            // InactivityRadius is not a constructor argument, so it is set after construction
            // along with the Id and the collidable flag.
            force.InactivityRadius = inactivityRadius;
            return force;
        }

        private ActionPoolPhysics.Components.VectorConstForceField ParseVectorConstForceField(Board board, JSON vectorConstForceFieldJson)
        {
            var isCollidable = vectorConstForceFieldJson.GetBool("IsCollidable", true);
            var area = ParseArea(vectorConstForceFieldJson["Area"]);

            // If the Vector block lacks X or Y, it becomes the zero vector, and so does the
            // field's direction.
            var vector = ParseVector2d(vectorConstForceFieldJson["Vector"]);
            var strength = Math.Round(vectorConstForceFieldJson.GetDouble("Strength", 1), roundPlaces);

            var effectLayer = ParseEffectLayer(vectorConstForceFieldJson["EffectLayer"]);
            var id = (uint)vectorConstForceFieldJson.GetDouble("Id");
            var vectorConstForceField = new ActionPoolPhysics.Components.VectorConstForceField(area, vector, strength, effectLayer);
            vectorConstForceField.IsCollidable = isCollidable;
            vectorConstForceField.Id = id;
            return vectorConstForceField;
        }
        private ActionPoolPhysics.Components.Hole ParseHole(Board board, JSON holeJson)
        {
            var isCollidable = holeJson.GetBool("IsCollidable", true);
            var area = ParseArea(holeJson["Area"]);
            var effectLayer = ParseEffectLayer(holeJson["EffectLayer"]);

            var id = (uint)holeJson.GetDouble("Id");
            var hole = new ActionPoolPhysics.Components.Hole(area, effectLayer);
            hole.IsCollidable = isCollidable;
            hole.Id = id;
            return hole;
        }
        private ActionPoolPhysics.Components.Band ParseBand(Board board, JSON bandJson)
        {
            var isCollidable = bandJson.GetBool("IsCollidable", true);
            var area = ParseArea(bandJson["Area"]);
            // RestitutionCoefficient defaults to 0.6. With that value, a ball that hits the band
            // at speed 2 leaves at 1.2.
            var coeff = Math.Round(bandJson.GetDouble("RestitutionCoefficient", 0.6), roundPlaces);
            var id = (uint)bandJson.GetDouble("Id");
            var band = new ActionPoolPhysics.Components.Band(coeff, area);
            // Band's constructor already sets IsCollidable to true, so this assignment only
            // matters when the layout gives false.
            band.IsCollidable = isCollidable;
            band.Id = id;
            return band;
        }
        private ActionPoolPhysics.Components.HealthBand ParseHealthBand(Board board, JSON bandJson)
        {
            // The block is parsed as a plain Band first; its Id and Collidable flag come from the
            // same keys.
            var band = ParseBand(board, bandJson);

            var health = ParseHealth(bandJson["Hitter"]);

            // The wrapped band carries the Id and collidable flag that ParseBand read. Without a
            // Hitter block, the health starts at uint.MaxValue.
            return new ActionPoolPhysics.Components.HealthBand(band, health);
        }
        /// <summary>
        /// Dispatches on the nested "Type" string, so every Area block needs a "Type" key of
        /// "Circle" or "Polygon".
        /// </summary>
        private IArea ParseArea(JSON json)
        {
            string type = json["Type"].str;
            if (type == "Circle")
            {
                return ParseCircle(json);
            }
            if (type == "Polygon")
            {
                return ParsePolygon(json);
            }
            // Any Type other than Circle or Polygon gives a null area.
            return null;
        }
        /// <summary>
        /// Radius defaults to 1. The centre is read from the nested "Center" block.
        /// </summary>
        private Circle ParseCircle(JSON json)
        {
            double radius = Math.Round(json.GetDouble("Radius", 1), roundPlaces);
            return new Circle(ParseVector2d(json["Center"]), radius);
        }
        /// <summary>
        /// Points keep their list order, which defines the polygon's edge sequence. The "Points"
        /// key must be present because its .list is read directly.
        /// </summary>
        private Polygon ParsePolygon(JSON json)
        {
            var center = ParseVector2d(json["Center"]);
            var pointsJson = json["Points"];
            Vector2d[] points = new Vector2d[pointsJson.list.Count];
            for (int i = 0; i < pointsJson.list.Count; i++)
            {
                points[i] = ParseVector2d(pointsJson.list[i]);
            }
            return new Polygon(center, points);
        }
        private Vector2d ParseVector2d(JSON json)
        {
            // Needs both X and Y; if either is missing the vector becomes zero rather than
            // failing.
            if (json["X"] != null && json["Y"] != null)
            {
                // Each coordinate is rounded to roundPlaces, so an X of 1.234567 is stored as
                // 1.23457.
                return new Vector2d(Math.Round(json["X"].n, roundPlaces), Math.Round(json["Y"].n, roundPlaces));
            }
            return Vector2d.zero;
        }
        private Vector3d ParseVector3d(JSON json)
        {
            // Follows the same rule as ParseVector2d with Z added: if any of the three keys is
            // missing, the result is the zero vector.
            if (json["X"] != null && json["Y"] != null && json["Z"] != null)
            {
                return new Vector3d(Math.Round(json["X"].n, roundPlaces), Math.Round(json["Y"].n, roundPlaces), Math.Round(json["Z"].n, roundPlaces));
            }
            return Vector3d.zero;
        }
        /// <summary>
        /// Each entry is read as a double and narrowed to float. M11 through M33 fill the matrix
        /// row by row.
        /// </summary>
        private Matrix3x3 ParseMatrix(JSON json)
        {
            // The entries are not rounded, unlike the other numbers, and missing ones fall back to
            // GetDouble's default.
            return new Matrix3x3()
            {
                M11 = (float)json.GetDouble("M11"),
                M12 = (float)json.GetDouble("M12"),
                M13 = (float)json.GetDouble("M13"),
                M21 = (float)json.GetDouble("M21"),
                M22 = (float)json.GetDouble("M22"),
                M23 = (float)json.GetDouble("M23"),
                M31 = (float)json.GetDouble("M31"),
                M32 = (float)json.GetDouble("M32"),
                M33 = (float)json.GetDouble("M33"),
            };
        }
        #endregion
    }
}
