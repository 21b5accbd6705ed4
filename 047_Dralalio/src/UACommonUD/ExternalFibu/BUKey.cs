/*
 * Plain value-type record pairing a number, a text and a percentage.
 */
namespace Dralalio.UACommonUD.ExternalFibu
{
	internal struct BUKey
	{
		public int			iNummer;
		public string		strBezeichnung;
		public double		dProzentSatz;
	}
}
