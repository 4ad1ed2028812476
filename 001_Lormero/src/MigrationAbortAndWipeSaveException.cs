/*
 * Thrown to stop a save migration; GameSaveMigration.Migrate catches it and replaces the save with
 * a fresh one. The constructors format either the target version, or the source, target and
 * reason, into the message.
 */
using System;

[Serializable]
public class MigrationAbortAndWipeSaveException : Exception
{
    private const string MIGRATION_MESSAGE = "Aborting migration from {0} to {1}. Reason: {2}";

    private const string MIGRATION_MESSAGE_SHORT = "Aborting migration to {0}.";

    public MigrationAbortAndWipeSaveException(SemanticVersion to) : base(string.Format(MIGRATION_MESSAGE_SHORT, to))
    {
    }

    public MigrationAbortAndWipeSaveException(
        SemanticVersion from,
        SemanticVersion to,
        string reason
        ) : base(string.Format(MIGRATION_MESSAGE, from, to, reason))
    {
    }
}
