/*
 * Maps one detected object from a metadata message: its numeric ID, kind, likelihood, outline
 * points and attributes. The helpers turn the point list into an axis-aligned bounding box.
 * IsPositionDefined decides whether a box exists, and GetLeftTop and GetRightBottom then take the
 * per-axis minimum and maximum over all points.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class MetaObjectData
    {
        [JsonProperty(PropertyName = "object_id", Required = Required.AllowNull)]
        public long Id { get; set; }

        [JsonProperty(PropertyName = "kind", Required = Required.AllowNull)]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "likelihood", Required = Required.AllowNull)]
        public int? Likelihood { get; set; }

        [JsonProperty(PropertyName = "utcTime", Required = Required.AllowNull)]
        public string OriginUtcTime { get; set; }

        [JsonProperty(PropertyName = "pos2d", Required = Required.AllowNull)]
        public List<MetaPos2dData> Pos2d { get; set; }

        [JsonProperty(PropertyName = "attributes", Required = Required.AllowNull)]
        public MetaAttributeData Attributes { get; set; }

        /// <summary>
        /// Does it contain bounding box?
        /// </summary>
        /// <returns></returns>
        public bool IsPositionDefined()
        {
            // At least two points are needed, so a lone point never produces a box.
            return Pos2d != null
                && 1 < Pos2d.Count;
        }

        public MetaPos2dData GetLeftTop()
        {
            // Starts from a copy of the first point, so the stored points stay unchanged. For
            // example, points (40,10), (20,30) and (35,5) give (20,5). A null or empty list gives
            // null.
            MetaPos2dData result = null;
            if (Pos2d != null
                && 0 < Pos2d.Count)
            {
                result = new MetaPos2dData
                {
                    x = Pos2d[0].x,
                    y = Pos2d[0].y
                };

                for (int i = 1; i < Pos2d.Count; i++)
                {
                    if (result.x > Pos2d[i].x)
                        result.x = Pos2d[i].x;

                    if (result.y > Pos2d[i].y)
                        result.y = Pos2d[i].y;
                }
            }

            return result;
        }

        public MetaPos2dData GetRightBottom()
        {
            // Mirrors GetLeftTop with maxima, so the same points (40,10), (20,30) and (35,5) give
            // (40,30).
            MetaPos2dData result = null;
            if (Pos2d != null
                && 0 < Pos2d.Count)
            {
                result = new MetaPos2dData
                {
                    x = Pos2d[0].x,
                    y = Pos2d[0].y
                };

                for (int i = 1; i < Pos2d.Count; i++)
                {
                    if (result.x < Pos2d[i].x)
                        result.x = Pos2d[i].x;

                    if (result.y < Pos2d[i].y)
                        result.y = Pos2d[i].y;
                }
            }

            return result;
        }
    }
}
