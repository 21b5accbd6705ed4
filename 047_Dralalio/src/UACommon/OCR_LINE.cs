namespace UACommon
{
    using System;

    /// <summary>
    /// ein Zeichen einer OCR Zeile, sortierbar nach der x Position
    /// </summary>
    internal class OCR_LINE : IComparable<OCR_LINE>
    {
        #region Fields
        /// <summary>
        /// das Zeichen
        /// </summary>
        public char c = '\0';
        /// <summary>
        /// linke Position
        /// </summary>
        public int x = 0;
        /// <summary>
        /// obere Position
        /// </summary>
        public int y = 0;
        /// <summary>
        /// breite des Zeichens
        /// </summary>
        public int w = 0;
        /// <summary>
        /// Zone des Zeichens
        /// </summary>
        public ushort nZone = 0;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// <see cref="OCR_LINE"/> class constructor
        /// </summary>
        public OCR_LINE()
        {
        }
        #endregion Constructors

        #region Public Method
        /// <summary>
        /// vergleicht anhand der x Position
        /// </summary>
        /// <param name="obj">das andere Zeichen</param>
        /// <returns>Vergleichsergebnis</returns>
        public int CompareTo(OCR_LINE obj)
        {
            // Orders by left position only; y, width and zone do not affect the order. A null
            // argument throws.
            return x.CompareTo(obj.x);
        }
        #endregion Public Method
    }
}
