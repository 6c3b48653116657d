/*
 * Drives the member search window through its buttons, its grid and its context menu, while
 * Dialogs answers each modal window that opens. Each test shows a new FindMem, adds members
 * through the Member class, and checks the grid rows, the texts of the windows that opened, and
 * the stored data. Search types into textBox1 and presses 查找, returning the texts of any windows
 * shown, so an empty list means no message appeared. The grid is read by cell position: 0 is the
 * member id, 1 the card and 2 the name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using valvovo;
using valvovo.Inventory;
using Xunit;

/// <summary>The member search window as valvovo opens it, driven through its own controls and context menu.</summary>
public class FindMemTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own window, shown in the constructor and disposed in Dispose.
    /// </summary>
    readonly FindMem form = new FindMem();

    public FindMemTests()
    {
        TestDatabase.Use();
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
    }

    /// <summary>
    /// Returns the new member id from Add; only card, name and phone vary between callers.
    /// </summary>
    static int AddMember(string card, string name, string phone = "")
    {
        return new Member { card_id = card, membername = name, PhoneNumber = phone, JoinDate = DateTime.Now, birth = new DateTime(1985, 6, 1) }.Add();
    }

    System.Collections.Generic.List<string> Search(string text)
    {
        form.Controls["textBox1"].Text = text;
        return Dialogs.Run(() => Dialogs.Press(form, "查找"));
    }

    /// <summary>
    /// Menu items are looked up by the item text followed by ToolStripMenuItem, and answer is
    /// posted to each modal window that opens during the click.
    /// </summary>
    System.Collections.Generic.List<string> Menu(string item, Action<Form> answer)
    {
        return Dialogs.Run(() => form.MemberGrid.ContextMenuStrip.Items[item + "ToolStripMenuItem"].PerformClick(), answer);
    }

    string[] GridNames()
    {
        return form.MemberGrid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[2].Value)).ToArray();
    }

    /// <summary>
    /// Points and balance are typed as text, so the tests can also enter values that are not
    /// numbers.
    /// </summary>
    static void Fill(Form edit, string card, string name, string points, string balance)
    {
        edit.Controls["txtCardId"].Text = card;
        edit.Controls["txtName"].Text = name;
        edit.Controls["txtType"].Text = "金卡";
        edit.Controls["txtPoints"].Text = points;
        edit.Controls["txtBalance"].Text = balance;
        ((DateTimePicker)edit.Controls["dtpBirth"]).Value = new DateTime(1992, 8, 9);
    }

    [Fact]
    public void SearchListsMatchesAndKeepsTheGridWhenNothingMatches()
    {
        AddMember("FM01", "查找甲", "13900000001");
        AddMember("FM01B", "查找乙", "13900000001");
        // Both members share the phone number, so searching by phone lists both, in this order,
        // with no message.
        Assert.Empty(Search("13900000001"));
        Assert.Equal(new[] { "查找甲", "查找乙" }, GridNames());
        Assert.Empty(Search("查找乙"));
        Assert.Equal(new[] { "查找乙" }, GridNames());
        // Searching FM01 must list only 查找甲, even though FM01B begins with the same text.
        Assert.Empty(Search("FM01"));
        Assert.Equal(new[] { "查找甲" }, GridNames());
        Assert.Equal("FM01", form.MemberGrid.Rows[0].Cells[1].Value);

        // A search with no match shows one message, and the grid keeps the rows of the previous
        // search.
        Assert.Equal(new[] { "未查找到该会员信息" }, Search("没有这个人"));
        Assert.Equal(new[] { "查找甲" }, GridNames());
    }

    [Fact]
    public void SelectNeedsARowThenConfirmsAndCloses()
    {
        // With an empty grid, 选择 confirms nothing and the window stays open.
        Dialogs.Press(form, "选择");
        Assert.False(form.SelectionConfirmed);
        Assert.True(form.Visible);

        AddMember("FM02", "选择甲");
        Search("FM02");
        // With a row listed, 选择 sets SelectionConfirmed and disposes the window.
        Dialogs.Press(form, "选择");
        Assert.True(form.SelectionConfirmed);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void DoubleClickOnARowConfirmsAndCloses()
    {
        AddMember("FM03", "双击甲");
        Search("FM03");
        // OnCellDoubleClick is protected, so it is invoked through reflection for column 1 of row
        // 0.
        typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form.MemberGrid, new object[] { new DataGridViewCellEventArgs(1, 0) });
        Assert.True(form.SelectionConfirmed);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void AddMemberSavesOneThatSearchFinds()
    {
        Form shown = null;
        // The edit window opens with the title 增加会员, and pressing 保存 inside it must save the
        // member and close the window.
        Assert.Equal(new[] { "增加会员" }, Menu("增加会员", edit =>
        {
            shown = edit;
            Fill(edit, "FM04", "新会员", "10", "12.5");
            Dialogs.Press(edit, "保存");
        }));
        Assert.True(shown.IsDisposed);
        Assert.Empty(Search("FM04"));
        Assert.Equal(new[] { "新会员" }, GridNames());
        Member saved = new Member();
        // The id is taken from cell 0; JoinDate must be today even though Fill never sets it.
        saved.GetModel(Convert.ToInt32(form.MemberGrid.Rows[0].Cells[0].Value));
        Assert.Equal(new object[] { "金卡", 10, 12.5m, new DateTime(1992, 8, 9) }, new object[] { saved.memberlb, saved.sumfen, saved.Balance, saved.birth });
        Assert.Equal(DateTime.Today, saved.JoinDate.Date);
    }

    [Fact]
    public void ChangeMemberShowsItSavesAndSearchesAgain()
    {
        // Without a listed row, the menu shows a message instead of the edit window.
        Assert.Equal(new[] { "请选择要修改的会员信息" }, Menu("修改会员", m => m.DialogResult = DialogResult.OK));

        AddMember("FM05", "修改前");
        Search("FM05");
        string shown = null;
        Form dialog = null;
        Assert.Equal(new[] { "修改会员" }, Menu("修改会员", edit =>
        {
            dialog = edit;
            shown = edit.Controls["txtCardId"].Text + "|" + edit.Controls["txtName"].Text;
            edit.Controls["txtName"].Text = "修改后";
            Dialogs.Press(edit, "保存");
        }));
        // The edit window must open filled with the card and name of the selected member.
        Assert.Equal("FM05|修改前", shown);
        Assert.True(dialog.IsDisposed);
        // After saving, the grid must show the new name without another search from the test.
        Assert.Equal(new[] { "修改后" }, GridNames());
    }

    [Fact]
    public void DeleteMemberAfterConfirmingRemovesItFromDatabaseAndGrid()
    {
        Assert.Equal(new[] { "请选择要删除的会员信息" }, Menu("删除会员", m => m.DialogResult = DialogResult.OK));

        AddMember("FM06", "删除甲");
        Search("FM06");
        // A confirmation and then a success message are both answered with OK; the member then
        // leaves both the grid and the database.
        Assert.Equal(new[] { "确定要删除该会员的资料吗", "删除成功！" }, Menu("删除会员", m => m.DialogResult = DialogResult.OK));
        Assert.Empty(GridNames());
        Assert.Empty(new Member().GetList("card_id='FM06'").Tables[0].Rows);
    }

    [Fact]
    public void MemberEditFormRefusesMissingCardOrNameAndPointsOrBalanceThatAreNotNumbers()
    {
        using (MemberEditForm edit = new MemberEditForm())
        {
            edit.Show();
            Fill(edit, "", "无卡号", "0", "0");
            // Each invalid entry shows exactly one message and saves nothing, and the window stays
            // open throughout.
            Assert.Equal(new[] { "会员卡号和会员姓名不能为空" }, Dialogs.Run(() => Dialogs.Press(edit, "保存")));
            Fill(edit, "FM07", "", "0", "0");
            Assert.Equal(new[] { "会员卡号和会员姓名不能为空" }, Dialogs.Run(() => Dialogs.Press(edit, "保存")));
            Fill(edit, "FM07", "积分错", "十", "0");
            Assert.Equal(new[] { "会员积分必须为数字" }, Dialogs.Run(() => Dialogs.Press(edit, "保存")));
            Fill(edit, "FM07", "余额错", "0", "1.2.3");
            Assert.Equal(new[] { "会员余额必须为数字" }, Dialogs.Run(() => Dialogs.Press(edit, "保存")));
            Assert.True(edit.Visible);
        }
        // The check runs after the window is disposed, and neither an empty card nor FM07 may have
        // been stored.
        Assert.Empty(new Member().GetList("card_id in ('', 'FM07')").Tables[0].Rows);
    }
}
