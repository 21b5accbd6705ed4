/*
 * Pairs one Kreditor exemption record with the integer row handler value stored beside it.
 */
namespace Dorrinex.App.ReWe.FreistellungBauabzugsteuer
{
    struct CurrentRowData
    {
        public RConnect.Definitions.Fibu.KreditorSteuerFreistellungInfo Data { get; set; }

        public int RowHandler { get; set; }
    }
}
