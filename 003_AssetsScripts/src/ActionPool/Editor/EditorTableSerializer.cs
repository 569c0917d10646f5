using UnityEngine;

namespace ActionPool.Editor
{
    /// <summary>
    /// Writes a table built from editor pieces as the table description that PoolEngine loads, with the
    /// ids that BeforStartSerilization hands out.
    /// </summary>
    public static class EditorTableSerializer
    {
        public static string Serialize(EditorTableDescription table)
        {
            table.BeforStartSerilization();
            var balls = new JSON(JSON.Type.ARRAY);
            uint ballId = 1;
            foreach (var ball in table.GetBalls())
                balls.Add(new JSON { ["Id"] = new JSON(ballId++), ["Type"] = new JSON((int)ball.BallType), ["Circle"] = Area(ball.GetCollider()), ["Mass"] = new JSON(ball.GetMass()) });

            var objects = new JSON(JSON.Type.ARRAY);
            foreach (var band in table.GetBands())
            {
                var json = Piece(objects, "Band", band.ID, band.GetCollider());
                json["RestitutionCoefficient"] = new JSON(band.GetRestitutionCoeficient());
                var healthBand = band as EditorHealthBand;
                if (healthBand != null)
                {
                    json["Type"] = Text("HealthBand");
                    json["Hitter"] = Health(healthBand.GetEditorHealth());
                }
            }
            foreach (var surface in table.GetSurfaces())
                Piece(objects, "Surface", surface.ID, surface.GetCollider())["Friction"] = new JSON(surface.GetFriction());
            foreach (var hole in table.GetHoles())
                Piece(objects, "Hole", hole.ID, hole.GetCollider());
            foreach (var field in table.GetForceFields())
            {
                var json = Piece(objects, "ForceField", field.ID, field.GetCollider());
                json["Strength"] = new JSON(field.GetStrength());
                json["InactivityRadius"] = new JSON(field.GetInactivityRadius());
            }
            foreach (var field in table.GetVectorConstForceFields())
            {
                var json = Piece(objects, "VectorConstForceField", field.ID, field.GetCollider());
                json["Strength"] = new JSON(field.GetStrength());
                json["Vector"] = Vector(field.GetVector());
            }
            foreach (var teleport in table.GetTeleports())
            {
                var json = Piece(objects, "Teleporter", teleport.ID, teleport.GetCollider(), "TeleportEntrance");
                json["TeleportExit"] = Vector(teleport.GetTeleportExit());
                var cooldown = teleport.GetEditorCooldown();
                json["Cooldown"] = new JSON { ["TickCooldown"] = new JSON(cooldown.GetTickCooldown()), ["PassedTicks"] = new JSON(cooldown.GetStartAt()) };
            }
            foreach (var exploder in table.GetExploders())
            {
                var json = Piece(objects, "Exploder", exploder.ID, exploder.GetCollider());
                json["ExplosionRadius"] = new JSON(exploder.GetExplosionRadius());
                json["ExplosionStrength"] = new JSON(exploder.GetExplosionStrength());
                json["Hitter"] = Health(exploder.GetEditorHealth());
            }
            return new JSON { ["World"] = new JSON(), ["Balls"] = balls, ["TableObjects"] = objects }.Print(false);
        }

        private static JSON Piece(JSON objects, string type, uint id, Collider2D collider, string areaKey = "Area")
        {
            var json = new JSON { ["Type"] = Text(type), ["Id"] = new JSON(id), [areaKey] = Area(collider) };
            objects.Add(json);
            return json;
        }

        private static JSON Health(EditorHealth health)
        {
            return new JSON { ["HitPoints"] = new JSON(health.GetStartingValue()) };
        }

        private static JSON Text(string text)
        {
            return new JSON("\"" + text + "\"");
        }

        private static JSON Vector(Vector2 vector)
        {
            return new JSON { ["X"] = new JSON(vector.x), ["Y"] = new JSON(vector.y) };
        }

        /// <summary>
        /// A circle collider as a circle, a polygon collider as its points around the piece's position.
        /// </summary>
        private static JSON Area(Collider2D collider)
        {
            var scale = collider.transform.lossyScale;
            var area = new JSON { ["Center"] = Vector(collider.transform.position) };
            var circle = collider as CircleCollider2D;
            if (circle != null)
            {
                area["Type"] = Text("Circle");
                area["Radius"] = new JSON(circle.radius * scale.x);
                return area;
            }
            var points = new JSON(JSON.Type.ARRAY);
            foreach (var point in ((PolygonCollider2D)collider).points)
                points.Add(Vector(new Vector2(point.x * scale.x, point.y * scale.y)));
            area["Type"] = Text("Polygon");
            area["Points"] = points;
            return area;
        }
    }
}
