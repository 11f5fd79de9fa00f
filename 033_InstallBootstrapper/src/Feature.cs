/*
 * Holds one installable feature's identity, detected and planned install states, size, display
 * flags and tests, plus a one-line text dump of its main fields.
 */
using System;
using System.Collections.Generic;

using Garvanex.Infrastructure.Setup;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
	public class Feature
	{
		public string Id { get; set; }

		public string ParentId { get; set; }

		public FeatureState DetectedState { get; set; }

		public FeatureState PlannedState { get; set; }

		public string Name { get; set; }

		public long Size { get; set; }

		public bool IsVisible { get; set; }

		public bool IsEditable { get; set; }

		public Type TestListType { get; set; }

		public IList<ITest> Tests { get; set; }

		public int Level { get; set; }

		public string GetString()
		{
			// Tests, TestListType and Level are left out of this text, and a null Id or Name
			// prints as nothing after its equals sign.
			return string.Format("Id={0} ParentId={1} DetectedState={2} PlannedState={3} Name={4} Size={5} IsVisible={6} IsEditable={7}", Id, ParentId, DetectedState, PlannedState, Name, Size, IsVisible, IsEditable);
		}
	}
}
