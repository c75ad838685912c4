/*
 * Declares internal interfaces for getting a calling assembly, runtime support text and status
 * messages, plus an eight-value slot enum.
 */
using System.Reflection;

namespace VelteNor.Win
{
	internal interface ICallingAssemblySource {
		Assembly GetCallingAssembly();
	}
	internal interface IRuntimeSupportInfo {
		string GetRuntimeSupportInfo();
	} // interface IRuntimeSupportInfo
	
	internal enum SlotKind {
		/// <summary>
		/// Later members count up from zero, so Slot8 is 7.
		/// </summary>
		Slot1 = 0,
		Slot2,
		Slot3,
		Slot4,
		Slot5,
		Slot6,
		Slot7,
		Slot8
	} // enum		

	internal interface IStatusNotifier {
		void Notify(string message);
	} // interface IStatusNotifier
} // namespace VelteNor.Win
