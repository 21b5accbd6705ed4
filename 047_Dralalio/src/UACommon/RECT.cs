namespace UACommon
{
    /// <summary>
    /// Rechteck mit Kanten Koordinaten
    /// </summary>
    internal class RECT
    {
        #region Fields
        /// <summary>
        /// linke Kante
        /// </summary>
        public int left = 0;
        /// <summary>
        /// obere Kante
        /// </summary>
        public int top = 0;
        /// <summary>
        /// rechte Kante
        /// </summary>
        public int right = 0;
        /// <summary>
        /// untere Kante
        /// </summary>
        public int bottom = 0;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// <see cref="RECT"/> class constructor
        /// </summary>
        public RECT()
        {
        }
        #endregion Constructors
    }
}
