/*
 * Response carrying a client-side DataSchema, held in a property named DbSchema.
 */
namespace IxriVex.Serialization
{
    public class SchemaResponse: Response
    {
        public const string ResponseTypeGuid = "AB24ED3C-86C8-4198-BBD6-960F82A892AE";

        public override string ResponseType
        {
            get { return ResponseTypeGuid; }
        }

        public DataSchema DbSchema { get; set; }

    }
}
