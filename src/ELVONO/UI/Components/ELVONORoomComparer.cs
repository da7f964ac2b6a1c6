/*
 * Orders rooms in one of two ways. By activity, newest latest action comes first, and rooms
 * without an action go last, sorted by name among themselves. By order, rooms sort by name alone.
 */
using System;
using System.Collections.Generic;

namespace ELVONO.UI.Components
{
	// Sort by action date
	public class ELVONORoomComparer : IComparer<Models.ELVONORoom>
	{
		private ELVONORoomCompare compareType;

		public ELVONORoomComparer(ELVONORoomCompare type) {
			compareType = type;
		}

		public int Compare(Models.ELVONORoom a, Models.ELVONORoom b) {
			int result = 0;
			switch (compareType) {
			case ELVONORoomCompare.ELVONORoomCompareByActivity:
				Actions.IFIZZAction elvonoActionA = a.LatestAction;
				Actions.IFIZZAction elvonoActionB = b.LatestAction;

				if (elvonoActionA == null && elvonoActionB == null) {
					result = a.Name.CompareTo(b.Name);
				} else if (elvonoActionA == null && elvonoActionB != null) {
					result = +1;
				} else if (elvonoActionA != null && elvonoActionB == null) {
					result = -1;
				} else {
					// B is compared to A to reverse the order; A=200 and B=100 gives -1, so A
					// sorts first. An unmatched compareType returns 0.
					result = elvonoActionB.UnixTimeStamp.CompareTo (elvonoActionA.UnixTimeStamp);
				}
				break;
			case ELVONORoomCompare.ELVONORoomCompareByOrder:
				result = a.Name.CompareTo (b.Name);
				break;
			}
			return result;
		}
	}
}
