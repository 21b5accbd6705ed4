namespace UAManagement.Email
{
    /// <summary>
    /// Strukturdefinition MailAccount
    /// </summary>
    public struct AccountData
    {
        /// <summary>
        /// Defines the ID of the account
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Defines the account.
        /// </summary>
        public string Account { get; set; }
    }
}
