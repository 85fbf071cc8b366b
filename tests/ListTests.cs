/*
 * Drives the stage screen through posted pages to check its quick search, row pickup, tab restore
 * and paging. Each test first seeds STAGETM with numbered stages through Open. Each step then
 * posts the previous page's HTML back with event values and reads fields and list rows from the
 * new page. The tests expect the current row's first cell to start with "*".
 */
using System.Linq;
using Xunit;
using static Screen;

public class ListTests : TestDb
{
    /// <summary>
    /// Inserts codes S01 up to the count given, naming S07 "Packing" and the rest "Stage n", so
    /// that the text "ack" matches only S07 by its name.
    /// </summary>
    static string Open(int stages)
    {
        for (int i = 1; i <= stages; i++) TestDb.Sql("INSERT INTO STAGETM (STAGE_CODE, STAGE_NAME01, ZSECURITY_CODE1) VALUES (@p0, @p1, 'HQ')", "S" + i.ToString("00"), i == 7 ? "Packing" : "Stage " + i);
        return Page("ZZLiveBlock=LB-ADMIN");
    }

    /// <summary>
    /// Joins the first cell of each listed row, for example "*S07" when the list holds only the
    /// marked S07.
    /// </summary>
    static string Codes(string html) { return string.Join(",", Rows(html).Select(row => row[0])); }

    static string Lookup(string html, string option, string text)
    {
        return Page(Post(html, false, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Field=" + option, "Txt_Quick_Lookup=" + text));
    }

    [Fact]
    public void LookupShowsTheStageFoundAndListsOnlyTheMatches()
    {
        string html = Lookup(Open(9), "ZZLOOKUP_ANY_COLUMN", "ack");
        Assert.Equal("S07", Value(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.Equal("*S07", Codes(html));

        // Searching on the code column, "ack" matches none of S01 to S09, so the list comes back
        // empty while the form keeps S07.
        html = Lookup(html, "STAGETM.STAGE_CODE", "ack");
        Assert.Equal("S07", Value(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.Equal("", Codes(html));

        TestDb.Sql("INSERT INTO ZZSETTING (SETTING_CODE, SETTING_VALUE) VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO')");
        // With ZZLOOKUP_ANY_COLUMN set to NO, no option is posted on a fresh page, so the choice
        // falls back to the first option, the code column.
        html = Page("ZZLiveBlock=LB-ADMIN");
        Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"STAGETM.STAGE_CODE\" selected=\"selected\">Stage code</option>"
            + "<option value=\"STAGETM.STAGE_NAME01\">Stage name</option></select>", html);
    }

    [Fact]
    public void PickupShowsTheRowsStageMarked()
    {
        string html = Open(8);
        // The third row of the code-ordered list is S03; its second cell is posted as the pick's
        // options.
        html = Page(Post(html, false, "ZZEventArgs=RETRIEVE:PICKUP", "ZZEventStatus=VIEW", "ZZEventOpts=" + Rows(html)[2][1]));
        Assert.Equal("S03", Value(html, "Txt_STAGETM_STAGE_CODE"));
        Assert.Equal("*S03", Rows(html).Single(row => row[0].StartsWith("*"))[0]);
    }

    [Fact]
    public void ActiveTabRestoresTheLookupAndTheStage()
    {
        string found = Lookup(Open(9), "ZZLOOKUP_ANY_COLUMN", "ack");
        string html = Page(Post(found, true, "ZZEventArgs=RETRIEVE:ACTIVETAB", "ZZEventStatus=VIEW"));
        Assert.Equal("S07|ack|ZZLOOKUP_ANY_COLUMN", Value(html, "Txt_STAGETM_STAGE_CODE") + "|" + Value(html, "Txt_Quick_Lookup") + "|" + Value(html, "Txt_Quick_Field"));
        Assert.Equal("*S07", Codes(html));

        // With no option the lookup searched on STAGE_CODE, which is what the tab restores.
        html = Page(Post(Lookup(found, "", "S0"), true, "ZZEventArgs=RETRIEVE:ACTIVETAB", "ZZEventStatus=VIEW"));
        // "S0" matches every code from S01 to S09, and the first match, S01, is shown.
        Assert.Equal("S01|S0|STAGE_CODE", Value(html, "Txt_STAGETM_STAGE_CODE") + "|" + Value(html, "Txt_Quick_Lookup") + "|" + Value(html, "Txt_Quick_Field"));
        Assert.Equal(9, Rows(html).Count);
    }

    [Fact]
    public void TheListShowsFifteenRowsAPage()
    {
        // With fifteen rows a page, page 2 skips rows 0 to 14 and keeps only row 15, which is S16.
        string html = Open(16);
        Assert.Equal(15, Rows(html).Count);
        Assert.Equal("S16", Codes(Page(Post(html, false, "Wxf_PAGE=2"))));
    }
}
