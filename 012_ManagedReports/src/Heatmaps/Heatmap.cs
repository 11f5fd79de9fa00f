/*
 * Holds a row-major grid of densities; Clone copies the array, so changing the copy leaves the
 * original untouched.
 */
namespace ManagedReports.Heatmaps
{
	public class Heatmap
	{
		public int Rows { get; set; }
		public int Columns { get; set; }
		public double[] Data { get; set; }

		public Heatmap Clone()
		{
			return new Heatmap
			{
				Rows = Rows,
				Columns = Columns,
				Data = Data != null 
					? (double[]) Data.Clone()
					: null
			};
		}
	}
}
