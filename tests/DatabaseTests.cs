/*
 * Gives every test class derived from it one shared SQLite database. The static constructor runs
 * once per app domain, before the first derived test. It creates a fresh temporary directory,
 * points |DataDirectory| at it and runs the shipped MvcDemo.sql into MvcDemo.db. Execute runs raw
 * SQL against that file without going through Entity Framework.
 */
namespace HelloWorld.Tests
{
    using System;
    using System.IO;
    using Mono.Data.Sqlite;
    using Xunit;

    /// <summary>
    /// Points |DataDirectory| at a new database made from the shipped MvcDemo.sql, once a run.
    /// </summary>
    public abstract class DatabaseTests
    {
        private static readonly string DatabaseFile;

        static DatabaseTests()
        {
            // The GUID gives each run its own directory, so data from earlier runs never carries
            // over.
            var directory = Path.Combine(Path.GetTempPath(), "HelloWorld.Tests." + Guid.NewGuid());
            Directory.CreateDirectory(directory);
            AppDomain.CurrentDomain.SetData("DataDirectory", directory);
            DatabaseFile = Path.Combine(directory, "MvcDemo.db");
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MvcDemo.sql")));
        }

        protected static void Execute(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + DatabaseFile))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
