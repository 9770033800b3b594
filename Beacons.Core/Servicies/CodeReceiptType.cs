/*
 * Names the ways a code can reach the app: clicking it, typing it, scanning it, or NFC.
 */
namespace Beacons.Core.Servicies
{
	public enum CodeReceiptType
	{
		ClickOnCode,
		EntryCode,
		Scan,
		NFC,
	}
}
