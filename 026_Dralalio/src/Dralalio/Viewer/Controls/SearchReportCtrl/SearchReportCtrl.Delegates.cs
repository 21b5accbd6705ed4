namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    /// <summary>
    /// Delegat, der ein Benachrichtigungsereignis der Klasse <see cref="UAContentSerachReportCtrl"/> darstellt
    /// </summary>
    /// <param name="sender">Der sendende Typ des Benachrichtigungsereignis</param>
    /// <param name="args">Die Argumente des Benachrichtigungsereignis</param>
    public delegate void DocSelectedEventHandler(object sender, DocSelectedEventArgs args);

    /// <summary>
    /// Delegat der den Benachrichtigungszustand darstellt 
    /// </summary>
    /// <param name="sender">Der sendende Typ</param>
    /// <param name="args">Ein Benachrichtigungszustand</param>
    public delegate void DocExportStateChangedEventHandler(object sender, DocExportStateChangedEventArgs args);

    /// <summary>
    /// Delegat der den Benachrichtigungszustand darstellt 
    /// </summary>
    /// <param name="sender">Der sendende Typ</param>
    /// <param name="args">Ein Benachrichtigungszustand</param>
    public delegate void SearchCompletedEventHandler(object sender, SearchCompletedEventArgs args);
}
