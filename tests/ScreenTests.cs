/*
 * Drives the stage screen end to end: each test seeds STAGETM rows in the fresh database that
 * TestDb builds, requests pages through Screen, and checks both the returned HTML and the stored
 * rows. A button press is simulated by posting every input of the previous page back, with
 * ZZEventArgs naming the action and ZZEventStatus the mode to end in, so each step's page feeds
 * the next request. Under LB-ADMIN the page shows the security and audit captions, LB-VIEW hides
 * them, and LB-NONE gets no access.
 */
using System.Linq;
using Xunit;
using static Screen;

public class ScreenTests : TestDb
{
    /// <summary>
    /// Seeds one stage per code, named "Stage " plus the code and tagged with security code HQ, so
    /// tests can predict the captions; for example, S2 gets "Stage S2".
    /// </summary>
    static void Stages(params string[] codes)
    {
        foreach (string code in codes) TestDb.Sql("INSERT INTO STAGETM (STAGE_CODE, STAGE_NAME01, ZSECURITY_CODE1) VALUES (@p0, @p1, 'HQ')", code, "Stage " + code);
    }

    /// <summary>A button pressed on the page: its event and status posted with the page's inputs.</summary>
    static string Press(string html, string eventArgs, string eventStatus, params string[] pairs)
    {
        // All inputs are posted back, not only the hidden ones, as a browser would post the form.
        // The event pairs come before the caller's pairs, so in Post's dictionary a caller pair
        // with the same name wins, and caller field values replace what the page showed.
        return Page(Post(html, false, new[] { "ZZEventArgs=" + eventArgs, "ZZEventStatus=" + eventStatus }.Concat(pairs).ToArray()));
    }

    [Fact]
    public void OpenShowsTheFirstStageReadOnlyWithTheCaptionsTheLogonMayRead()
    {
        // The stages are inserted out of order, yet the opening page shows S1, so the first stage
        // follows code order rather than insertion order.
        Stages("S2", "S1");
        string html = Page("ZZLiveBlock=LB-ADMIN");
        Assert.Equal("S1|Stage S1", Value(html, "Txt_STAGETM_STAGE_CODE") + "|" + Value(html, "Txt_STAGETM_STAGE_NAME01"));
        Assert.False(Editable(html, "Txt_STAGETM_STAGE_CODE") || Editable(html, "Txt_STAGETM_STAGE_NAME01"));
        Assert.Contains(">Stage code</label>", html);
        Assert.Contains(">Stage name</label>", html);
        Assert.Contains("Security code 1: HQ", html);
        Assert.Contains("Added by: ", html);

        // Under LB-VIEW the page still shows the same stage but hides the security and audit
        // captions.
        html = Page("ZZLiveBlock=LB-VIEW");
        Assert.Equal("S1", Value(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.DoesNotContain("Security code 1", html);
        Assert.DoesNotContain("Added by", html);

        // A lnk_STAGETM_STAGE_CODE value in the query opens that stage instead of the first one.
        Assert.Equal("S2", Value(Page("ZZLiveBlock=LB-ADMIN", "lnk_STAGETM_STAGE_CODE=S2"), "Txt_STAGETM_STAGE_CODE"));
    }

    [Fact]
    public void NextShowsTheFollowingStageAndStopsAtTheLast()
    {
        Stages("S1", "S2", "S3");
        string html = Press(Page("ZZLiveBlock=LB-ADMIN"), "RETRIEVE:NEXT", "VIEW");
        Assert.Equal("S2", Value(html, "Txt_STAGETM_STAGE_CODE"));
        // Two more presses start from S2: the first reaches S3 and the second runs past the end,
        // so the page reports DataEOF and keeps S3 shown.
        html = Press(Press(html, "RETRIEVE:NEXT", "VIEW"), "RETRIEVE:NEXT", "VIEW");
        Assert.Contains("DataEOF", html);
        Assert.Equal("S3", Value(html, "Txt_STAGETM_STAGE_CODE"));
    }

    [Fact]
    public void AddSavesANewStageAndRefusesAnExistingCode()
    {
        Stages("S1");
        // Add mode makes the code typeable and replaces the browsing buttons with Save and Cancel.
        string html = Press(Page("ZZLiveBlock=LB-ADMIN"), "DEFAULT", "ADDNEW");
        Assert.True(Editable(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.Contains(">Save</button>", html);
        Assert.Contains(">Cancel</button>", html);
        Assert.DoesNotContain(">Next</button>", html);

        // The padded " S4 " comes back as "S4" and is found by an exact match in the database, so
        // the code is trimmed before it is saved.
        string added = Press(html, "ADDNEW", "VIEW", "Txt_STAGETM_STAGE_CODE= S4 ", "Txt_STAGETM_STAGE_NAME01=Four");
        Assert.Equal("S4", Value(added, "Txt_STAGETM_STAGE_CODE"));
        Assert.False(Editable(added, "Txt_STAGETM_STAGE_CODE"));
        Assert.Contains("Added by: admin", added);
        Assert.Contains("Security code 1: HQ", added);
        Assert.Equal("Four", TestDb.Scalar("SELECT STAGE_NAME01 FROM STAGETM WHERE STAGE_CODE = 'S4'"));

        // Each attempt posts from the same add-mode page, so the refused and failed tries do not
        // build on the earlier save. A duplicate code keeps the page in add mode with DataExist
        // and leaves the stored name unchanged.
        string refused = Press(html, "ADDNEW", "VIEW", "Txt_STAGETM_STAGE_CODE=S1", "Txt_STAGETM_STAGE_NAME01=Other");
        Assert.Contains("DataExist", refused);
        Assert.True(Editable(refused, "Txt_STAGETM_STAGE_CODE"));
        Assert.Equal("Stage S1", TestDb.Scalar("SELECT STAGE_NAME01 FROM STAGETM WHERE STAGE_CODE = 'S1'"));

        // The trigger aborts every insert into STAGETM, so the save fails in the database; the
        // page shows the error text and stays in add mode.
        TestDb.Sql("CREATE TRIGGER DISK_FULL BEFORE INSERT ON STAGETM BEGIN SELECT RAISE(ABORT, 'disk full'); END");
        string failed = Press(html, "ADDNEW", "VIEW", "Txt_STAGETM_STAGE_CODE=S5", "Txt_STAGETM_STAGE_NAME01=Five");
        Assert.Contains("disk full", failed);
        Assert.True(Editable(failed, "Txt_STAGETM_STAGE_CODE"));
    }

    [Fact]
    public void EditLetsOnlyTheNameChangeAndSavesIt()
    {
        Stages("S1", "S2");
        // RETRIEVE with status UPDATE opens the picked stage for editing, with the code locked and
        // only the name open.
        string html = Press(Page("ZZLiveBlock=LB-ADMIN", "lnk_STAGETM_STAGE_CODE=S2"), "RETRIEVE", "UPDATE");
        Assert.False(Editable(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.True(Editable(html, "Txt_STAGETM_STAGE_NAME01"));
        html = Press(html, "UPDATE", "VIEW", "Txt_STAGETM_STAGE_NAME01=Renamed");
        Assert.Equal("S2|Renamed", Value(html, "Txt_STAGETM_STAGE_CODE") + "|" + Value(html, "Txt_STAGETM_STAGE_NAME01"));
        Assert.Contains("Changed by: admin", html);
        Assert.Equal("Renamed", TestDb.Scalar("SELECT STAGE_NAME01 FROM STAGETM WHERE STAGE_CODE = 'S2'"));
    }

    [Fact]
    public void DeleteRemovesTheStageAndShowsTheNext()
    {
        Stages("S1", "S2");
        // Deleting the first of two stages leaves S2 on the page and removes the S1 row.
        string html = Press(Page("ZZLiveBlock=LB-ADMIN"), "DELETE", "VIEW");
        Assert.Equal("S2", Value(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.Equal("0", TestDb.Scalar("SELECT COUNT(*) FROM STAGETM WHERE STAGE_CODE = 'S1'"));
    }

    [Fact]
    public void ACustomActionKeepsTheStageShown()
    {
        Stages("S1", "S2");
        // A PRINT event with argument P1 redisplays the same stage unchanged, and the page holds
        // no <li> item.
        string html = Press(Page("ZZLiveBlock=LB-ADMIN", "lnk_STAGETM_STAGE_CODE=S2"), "PRINT:P1", "VIEW");
        Assert.Equal("S2|Stage S2", Value(html, "Txt_STAGETM_STAGE_CODE") + "|" + Value(html, "Txt_STAGETM_STAGE_NAME01"));
        Assert.DoesNotContain("<li>", html);
    }

    [Fact]
    public void ACustomDateFieldShowsWithItsCaptionInItsPlace()
    {
        // A ZZCDF row for this screen adds a date input captioned "Opened on". The test expects
        // its ORDINAL to place the input after the code input and before the name input.
        TestDb.Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, CDF_LENGTH, STATUS_CODE, COLUMN_NULLABLE, ORDINAL)"
            + " VALUES ('UID02179A', 'OPEN', 'Opened on', 'D', 10, 'ADDNEW', 'YES', 102500)");
        string html = Page("ZZLiveBlock=LB-ADMIN");
        int field = html.IndexOf("<label for=\"Txt_CDF_OPEN\">Opened on</label> <input type=\"date\"");
        Assert.True(field > html.IndexOf("name=\"Txt_STAGETM_STAGE_CODE\""));
        Assert.True(field < html.IndexOf("name=\"Txt_STAGETM_STAGE_NAME01\""));
    }

    [Fact]
    public void AnUnknownLiveBlockHasNoAccess()
    {
        Stages("S1");
        // An unrecognized live block gets NotAccessRight and an empty code input, even though S1
        // exists.
        string html = Page("ZZLiveBlock=LB-NONE");
        Assert.Contains("NotAccessRight", html);
        Assert.Equal("", Value(html, "Txt_STAGETM_STAGE_CODE"));
    }
}
