/*
 * Runs the stage model UID02179AM straight against the test database, one job per transaction
 * under a chosen logon. Failures are read as the comma-joined Logistic codes of the entity's
 * exceptions. The tests cover browsing order and its ends, update and delete stamps, defaults from
 * ZZDEFAULT, filtered search with encoded keys, and the rights of the admin, viewer and nobody
 * logons.
 */
using System;
using System.Linq;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

public class ModelTests : TestDb
{
    static UID02179AE Stage(string code, string name = "") { return new UID02179AE { STAGE_CODE = code, STAGE_NAME01 = name }; }

    /// <summary>
    /// An empty string means the job raised no exceptions.
    /// </summary>
    static string Error(UID02179AE entity) { return string.Join(",", entity.Exceptions.Select(e => e.Logistic)); }

    /// <summary>One job on the model, committed when it gives no exceptions, as the screen does.</summary>
    static UID02179AE Run(string logonId, Func<UID02179AM, UID02179AE> job)
    {
        var model = Model(logonId);
        try
        {
            var entity = job(model);
            // A job that reports exceptions is not committed, so a refused or failed job leaves
            // the table as it was for the next assertion.
            if (entity.Exceptions.Count == 0) model.Trans.Commit();
            return entity;
        }
        finally
        {
            // Closing in finally releases the transaction even when the job throws.
            model.Trans.Close();
        }
    }

    /// <summary>
    /// Each code gets its own committed AddNew as admin, named "Stage " plus the code, and must
    /// raise no exceptions.
    /// </summary>
    static void Add(params string[] codes)
    {
        foreach (string code in codes) Assert.Equal("", Error(Run("admin", m => m.AddNew(Stage(code, "Stage " + code)))));
    }

    /// <summary>
    /// For LOOKUP the entity's name is the searched text, and the column list names the code and
    /// name columns after a leading separator.
    /// </summary>
    static UID02179AE Retrieve(string how, UID02179AE entity, string logonId = "admin")
    {
        var args = new XEventArgs { UDEF_CODE = how };
        if (how == "LOOKUP")
        {
            args.Data["LOOKUP_DATA"] = entity.STAGE_NAME01;
            args.Data["LOOKUP_COLUMN_NAME"] = ";STAGETM.STAGE_CODE;STAGETM.STAGE_NAME01";
        }
        return Run(logonId, m => m.Retrieves(args, entity));
    }

    [Fact]
    public void RetrievesBrowseInCodeOrderAndStopAtEitherEnd()
    {
        Assert.Equal("DataBlank", Error(Retrieve("FIRST", Stage(""))));
        // They are added out of order, so FIRST returning S1 shows code order rather than insert
        // order.
        Add("S2", "S1", "S3");
        Assert.Equal("S1", Retrieve("FIRST", Stage("")).STAGE_CODE);
        Assert.Equal("S2", Retrieve("NEXT", Stage("S1")).STAGE_CODE);
        Assert.Equal("S1", Retrieve("PREV", Stage("S2")).STAGE_CODE);
        var last = Retrieve("LAST", Stage(""));
        Assert.Equal("S3|Verified|admin", last.STAGE_CODE + "|" + last.DATA_STATUS_CODE + "|" + last.UZADD_USER);
        Assert.Equal("DataEOF", Error(Retrieve("NEXT", Stage("S3"))));
        Assert.Equal("DataBOF", Error(Retrieve("PREV", Stage("S1"))));
        // Only "Stage S3" contains "ge S3".
        Assert.Equal("S3", Retrieve("LOOKUP", Stage("", "ge S3")).STAGE_CODE);

        // With ZZOrderByAsc set to NO the order is reversed: FIRST gives S3, NEXT from S2 gives
        // S1, and PREV from S2 gives S3.
        TestDb.Sql("INSERT INTO ZZSETTING (SETTING_CODE, SETTING_VALUE) VALUES ('ZZOrderByAsc', 'NO')");
        Assert.Equal("S3", Retrieve("FIRST", Stage("")).STAGE_CODE);
        Assert.Equal("S1", Retrieve("NEXT", Stage("S2")).STAGE_CODE);
        Assert.Equal("S3", Retrieve("PREV", Stage("S2")).STAGE_CODE);
    }

    [Fact]
    public void UpdateSavesTheNameAndStampsTheChange()
    {
        Add("S1");
        Assert.Equal("", Error(Run("admin", m => m.Update(Stage("S1", "Renamed")))));
        Assert.Equal("DataMiss", Error(Run("admin", m => m.Update(Stage("")))));
        Assert.Equal("DataNotFd", Error(Run("admin", m => m.Update(Stage("S9")))));
        // Only the renamed row carries a change date, and the row's change user is admin.
        Assert.Equal("Renamed|admin", TestDb.Scalar("SELECT STAGE_NAME01 || '|' || ZCHG_USER FROM STAGETM WHERE ZCHG_DATE IS NOT NULL"));
    }

    [Fact]
    public void DeleteRemovesTheStage()
    {
        Add("S1");
        Assert.Equal("", Error(Run("admin", m => m.Delete(Stage("S1")))));
        // A failed delete of an unknown code leaves the count at zero rather than raising anything
        // further.
        Assert.Equal("DataNotFd", Error(Run("admin", m => m.Delete(Stage("S9")))));
        Assert.Equal("0", TestDb.Scalar("SELECT COUNT(*) FROM STAGETM"));
    }

    [Fact]
    public void DefaultFillsFromZZDEFAULTAndOtherwiseKeepsTheValue()
    {
        // Without a ZZDEFAULT row the given name stays; once a row exists for this screen and
        // column, it replaces the given value.
        Assert.Equal("Kept", Run("admin", m => m.Default(Stage("S1", "Kept"))).STAGE_NAME01);
        TestDb.Sql("INSERT INTO ZZDEFAULT (UID_CODE, COLUMN_NAME, DEFAULT_VALUE) VALUES ('UID02179A', 'STAGE_NAME01', 'New stage')");
        Assert.Equal("New stage", Run("admin", m => m.Default(Stage("S1", "Kept"))).STAGE_NAME01);
    }

    [Fact]
    public void SearchListsTheFilteredRowsWithTheirKeys()
    {
        Add("S1", "S2", "T1");
        var args = new XEventArgs { Top = 10 };
        args.Data["T1"] = "STAGETM.STAGE_NAME01";
        // "Stage S" matches the names of S1 and S2 but not "Stage T1".
        args.Data["V1"] = "Stage S";
        var rows = Run("admin", m => m.Search(args, Stage(""))).Wxf.Rows;
        Assert.Equal(new[] { "S1", "S2" }, rows.Select(row => row["STAGE_CODE"]));
        foreach (var row in rows)
        {
            // The key is split on "|", each piece is Base64-decoded, and the result is split on
            // "=" into column and value.
            var spliter = new Spliter(row["PK_DATA"]) { Separator = '|', Separatorb = '=', DecodeBase64 = true };
            spliter.Split();
            Assert.Equal(row["STAGE_CODE"], spliter["STAGE_CODE"]);
        }

        // Top rows and one more, that tells the caller another page follows.
        Add("S3", "S4", "S5", "S6", "S7", "S8", "S9", "SA", "SB", "SC", "SD");
        // Thirteen names now match, S1 to S9 and SA to SD, so Top 11 yields 11 rows plus 1, giving
        // 12.
        args.Top = 11;
        Assert.Equal(12, Run("admin", m => m.Search(args, Stage(""))).Wxf.Rows.Count);
    }

    [Fact]
    public void RightsRefuseWhatTheLogonMayNotDo()
    {
        Add("S1");
        Assert.Equal("NotAddnewRight", Error(Run("viewer", m => m.AddNew(Stage("S2")))));
        Assert.Equal("NotUpdateRight", Error(Run("viewer", m => m.Update(Stage("S1")))));
        Assert.Equal("NotDeleteRight", Error(Run("viewer", m => m.Delete(Stage("S1")))));
        Assert.Equal("NotAccessRight", Error(Retrieve("FIRST", Stage(""), "nobody")));
        Assert.Equal("NotAccessRight", Error(Run("nobody", m => m.Search(new XEventArgs(), Stage("")))));

        // After the security code on every stage changes to BR, admin gets the stage as Unproven
        // while viewer gets it as Verified.
        TestDb.Sql("UPDATE STAGETM SET ZSECURITY_CODE1 = 'BR'");
        Assert.Equal("Unproven", Retrieve("", Stage("S1")).DATA_STATUS_CODE);
        Assert.Equal("Verified", Retrieve("", Stage("S1"), "viewer").DATA_STATUS_CODE);
    }
}
