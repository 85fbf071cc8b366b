/*
 * Gives each test a database of its own. The constructor runs before each test of a derived class,
 * deletes the file named by ZZGeneral.DbName and replays both .sql scripts into it. The static
 * helpers then read and write that same file.
 */
using System;
using System.IO;
using Dot.StreamObject;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new database for each test, loaded from both .sql files, at the DbName of App.config.</summary>
public class TestDb
{
    public TestDb()
    {
        File.Delete(ZZGeneral.DbName());
        // The framework script runs first, then the screen's own script.
        foreach (string file in new[] { "Ixlelin.Framework.sql", "UID02179A.sql" })
        {
            Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)));
        }
    }

    public static void Sql(string sql, params object[] values)
    {
        // Each call opens and disposes its own connection, so nothing carries over between
        // statements.
        using (var connection = SqliteHelper.Open(ZZGeneral.DbName()))
        {
            SqliteHelper.Execute(SqliteHelper.Command(connection, null, sql, values, null));
        }
    }

    public static string Scalar(string sql, params object[] values)
    {
        var rows = SqliteHelper.Rows(ZZGeneral.DbName(), sql, values);
        // Returns null when there are no rows; otherwise returns the first column of the first
        // row.
        return rows.Count == 0 ? null : rows[0].Get(0);
    }

    /// <summary>The model joined as UID02179AUI.Process joins it, on a writeable StreamContext.</summary>
    public static UID02179AM Model(string logonId)
    {
        var trans = new StreamContext(ZZGeneral.DbName());
        trans.Writeable = true;
        var model = new UID02179AM { Trans = trans, ZZLiveBlock = "LB-TEST", ZZLOGON_ID = logonId };
        model.Initialize();
        return model;
    }
}
