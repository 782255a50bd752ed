/*
 * xUnit tests that drive MainForm and KekkaForm through their controls and the shared static data.
 * They cover right, wrong and empty answers, the tenth answer opening the results, result headings
 * in kana and kanji, and column widths kept from one form to the next. Each test writes the Dat
 * slots it checks before acting. KekkaWoYomu reads the modal results window from a timer, because
 * ShowDialog blocks the calling code until that window closes.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// フォームは静的なデータを共有するので、テストは1つずつ走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace keisanWM.Tests
{
	public class KeisanTests
	{
		static T Ko<T>(Control c, string text = null) where T : Control
		{
			// Returns the first direct child of type T, matching Text when one is given; First
			// throws if there is none, which fails the test.
			return c.Controls.OfType<T>().First(x => text == null || x.Text == text);
		}

		// sousa の中で ShowDialog された結果ウィンドウを読んで閉じる(1行目は見出し)
		static string[][] KekkaWoYomu(Action sousa)
		{
			string[][] hyou = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			// Timer ticks are handled by the modal dialog's message loop, so they can find the
			// open KekkaForm while sousa is still blocked in ShowDialog.
			timer.Tick += (s, e) => {
				KekkaForm f = Application.OpenForms.OfType<KekkaForm>().FirstOrDefault();
				if (f == null)
					return;
				timer.Stop();
				ListView lv = Ko<ListView>(f);
				// Row 0 holds the column headings, followed by one row of subitem texts per list
				// item.
				hyou = new[] { lv.Columns.Cast<ColumnHeader>().Select(h => h.Text).ToArray() }
					.Concat(lv.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).ToArray()))
					.ToArray();
				// Closing ends ShowDialog, which lets sousa return.
				f.Close();
			};
			timer.Start();
			sousa();
			timer.Dispose();
			// Stays null if no KekkaForm ever opened.
			return hyou;
		}

		[Fact]
		public void Kotaeru()
		{
			using (MainForm m = new MainForm()) {
				m.Show();
				TextBox box = Ko<TextBox>(m);
				Button kotaeru = Ko<Button>(m, "こたえる");

				// 正しい答え(マイナスになる引き算)
				MainForm.Dat[1] = new Mondai { x1 = 7, mark = "-", x2 = 9 };
				box.Text = "-2";
				// The sleep makes the measured time at least about 150 ms; the upper bound of 5000
				// allows for slack.
				Thread.Sleep(200);
				kotaeru.PerformClick();
				Assert.True(MainForm.Dat[1].kekka);
				Assert.InRange(MainForm.Dat[1].jikan, 150, 5000);
				Assert.Equal(2, MainForm.Userd.kaisu);
				Assert.Equal("", box.Text);
				Mondai d = MainForm.Dat[2];
				Assert.Equal(d.x1 + " " + d.mark + " " + d.x2 + " =", Ko<Label>(m).Text);

				// 間違った答え
				MainForm.Dat[2] = new Mondai { x1 = 4, mark = "+", x2 = 5 };
				box.Text = "8";
				kotaeru.PerformClick();
				Assert.False(MainForm.Dat[2].kekka);
				Assert.Equal(3, MainForm.Userd.kaisu);

				// 空の答えは無視する
				kotaeru.PerformClick();
				Assert.Equal(3, MainForm.Userd.kaisu);
			}
		}

		[Fact]
		public void JukkaimeDeKekka()
		{
			using (MainForm m = new MainForm()) {
				m.Show();
				// One answer moves the count from 10 to 11, which opens the results; the 11 rows
				// are the heading plus ten questions.
				MainForm.Userd.kaisu = 10;
				Ko<TextBox>(m).Text = "0";
				string[][] hyou = KekkaWoYomu(Ko<Button>(m, "こたえる").PerformClick);
				Assert.Equal(11, hyou.Length);
				Assert.Equal("10", hyou[10][0]);
				Assert.Equal(1, MainForm.Userd.kaisu);
			}
		}

		[Fact]
		public void KekkaNoHyou()
		{
			using (MainForm m = new MainForm()) {
				m.Show();
				MainForm.Dat[1] = new Mondai { x1 = 3, mark = "+", x2 = 4, kekka = true, jikan = 2390 };
				MainForm.Dat[2] = new Mondai { x1 = 3, mark = "-", x2 = 5, kekka = false, jikan = 12000 };
				MainForm.Userd.kaisu = 3;
				CheckBox kanji = Ko<CheckBox>(m);
				Button kekka = Ko<Button>(m, "けっか");

				kanji.Checked = true;
				string[][] hyou = KekkaWoYomu(kekka.PerformClick);
				Assert.Equal(new[] { "回数", "問題", "答え", "結果", "時間" }, hyou[0]);
				Assert.Equal(new[] { "1", "3+4", "7", "○", "2.3" }, hyou[1]);
				Assert.Equal(new[] { "2", "3-5", "-2", "×", "12.0" }, hyou[2]);
				// With the count at 3, only questions 1 and 2 are expected.
				Assert.Equal(3, hyou.Length);

				kanji.Checked = false;
				Assert.Equal(new[] { "かいすう", "もんだい", "こたえ", "けっか", "じかん" }, KekkaWoYomu(kekka.PerformClick)[0]);
			}
		}

		[Fact]
		public void RetsuHaba()
		{
			// false keeps the call from throwing when the key does not exist yet.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\dalrolix\keisan", false);
			KekkaForm f = new KekkaForm();
			f.Show();
			ListView lv = Ko<ListView>(f);
			Assert.Equal(new[] { 50, 50, 40, 40, 45 }, lv.Columns.Cast<ColumnHeader>().Select(h => h.Width));
			// The width set before Close is expected to reappear on the next form.
			lv.Columns[1].Width = 80;
			f.Close();

			// 数字でない値はその列だけ初めの幅にもどる
			Registry.CurrentUser.OpenSubKey(@"Software\dalrolix\keisan", true).SetValue("kekkaW-t3", "abc");
			f = new KekkaForm();
			f.Show();
			lv = Ko<ListView>(f);
			Assert.Equal(80, lv.Columns[1].Width);
			Assert.Equal(40, lv.Columns[2].Width);
			f.Close();
		}
	}
}
