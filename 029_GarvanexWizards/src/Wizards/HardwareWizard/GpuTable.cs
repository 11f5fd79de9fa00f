/*
 * Grid view model holding GpuTableItem rows; all behaviour comes from BaseGridViewModel.
 */
using Garvanex.Drawing;
using Garvanex.Views.Grids;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
	public class GpuTable : BaseGridViewModel<GpuTableItem>
	{
		public GpuTable() : base()
		{
		}
	}
}
