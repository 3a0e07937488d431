    /// <summary>
    /// Pairs a list of points, rows, with lists of points, holes.
    /// </summary>
    sealed class PrintTitlesData
    {
        public System.Collections.Generic.List<ScaledPoint> rows;

        public System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>> holes;
    }
