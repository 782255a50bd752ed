/*
 * Shows a table of the rounds held in MainForm's shared data, one row per round with the round
 * number, problem, correct answer, result mark and time. A user setting picks kanji or kana
 * headers and button text. Column widths are read from a per-user registry key on load, falling
 * back to fixed defaults, and written back to that key when the form closes, so they carry over to
 * the next showing. The close button only closes the form, which runs that save.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;			// Registoryアクセスのため

namespace keisanWM
{
	public class KekkaForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		public KekkaForm()
		{
			InitializeComponent();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// 「閉じる」ボタン
			Close();
		}

		private void KekkaForm_Load(object sender, System.EventArgs e)
		{
			string s="";

			// When the kanji flag is set, the labels use kanji; otherwise the same labels are
			// given in kana.
			if (MainForm.Userd.kanji) {
				columnHeader1.Text = "回数";
				columnHeader2.Text = "問題";
				columnHeader3.Text = "答え";
				columnHeader4.Text = "結果";
				columnHeader5.Text = "時間";
				button1.Text = "閉じる";
			}
			else {
				columnHeader1.Text = "かいすう";
				columnHeader2.Text = "もんだい";
				columnHeader3.Text = "こたえ";
				columnHeader4.Text = "けっか";
				columnHeader5.Text = "じかん";
				button1.Text = "とじる";
			}

			// レジストリからColumnWidthを呼び出す
			try {
				// OpenSubKey returns null when the key does not exist yet, so the first GetValue
				// then throws NullReferenceException and the outer catch applies every default
				// width at once.
				RegistryKey regkey = Registry.CurrentUser.OpenSubKey(@"Software\dalrolix\keisan", false);
				
				s = (string)regkey.GetValue("kekkaW-t1");
				// A missing value or non-numeric text makes int.Parse throw, so only this column
				// falls back to its default while the others keep their stored widths.
				try {
					columnHeader1.Width = int.Parse(s);
				}
				catch (Exception) {
					columnHeader1.Width = 50;
				}

				s = (string)regkey.GetValue("kekkaW-t2");
				try {
					columnHeader2.Width = int.Parse(s);
				}
				catch (Exception) {
					columnHeader2.Width = 50;
				}

				s = (string)regkey.GetValue("kekkaW-t3");
				try {
					columnHeader3.Width = int.Parse(s);
				}
				catch (Exception) {
					columnHeader3.Width = 40;
				}

				s = (string)regkey.GetValue("kekkaW-t4");
				try {
					columnHeader4.Width = int.Parse(s);
				}
				catch (Exception) {
					columnHeader4.Width = 40;
				}

				s = (string)regkey.GetValue("kekkaW-t5");
				try {
					columnHeader5.Width = int.Parse(s);
				}
				catch (Exception) {
					columnHeader5.Width = 45;
				}

				regkey.Close();
			}
			catch (NullReferenceException) {
				columnHeader1.Width = 50;
				columnHeader2.Width = 50;
				columnHeader3.Width = 40;
				columnHeader4.Width = 40;
				columnHeader5.Width = 45;
			}

			listView1.Items.Clear();
			// Rows run from index 1 up to but not including kaisu, so kaisu 4 lists rounds 1 to 3,
			// and kaisu of 1 or less leaves the list empty.
			if (MainForm.Userd.kaisu > 1) {
				for (int i = 1; i < MainForm.Userd.kaisu; i++) {
					s = i.ToString();
					ListViewItem lvi = new ListViewItem(s);
					s = MainForm.Dat[i].x1.ToString() + MainForm.Dat[i].mark + MainForm.Dat[i].x2.ToString();
					lvi.SubItems.Add(s);

					// The answer is recomputed from x1 and x2 rather than stored: for example 7,
					// "-", 3 gives 4, and any mark other than "+" or "-" leaves the answer cell
					// blank.
					if (MainForm.Dat[i].mark == "+") {
						s = (MainForm.Dat[i].x1 + MainForm.Dat[i].x2).ToString();
					}
					else if (MainForm.Dat[i].mark == "-") {
						s = (MainForm.Dat[i].x1 - MainForm.Dat[i].x2).ToString();
					}
					else {
						s = "";
					}
					lvi.SubItems.Add(s);

					if (MainForm.Dat[i].kekka)
						s = "○";
					else
						s = "×";
					lvi.SubItems.Add(s);

					s = MainForm.MiribyotoMoji(MainForm.Dat[i].jikan);
					lvi.SubItems.Add(s);

					listView1.Items.Add(lvi);
				}
			}
		}

		private void KekkaForm_Closed(object sender, System.EventArgs e)
		{
			// レジストリにカラム幅を保存する
			// CreateSubKey opens the key when it exists, so widths are overwritten on every close.
			// Registry key names ignore case, so "software" reaches the same key that Load reads
			// as "Software".
			RegistryKey regkey = Registry.CurrentUser.CreateSubKey(@"software\dalrolix\keisan");
			regkey.SetValue("kekkaW-t1", columnHeader1.Width.ToString());
			regkey.SetValue("kekkaW-t2", columnHeader2.Width.ToString());
			regkey.SetValue("kekkaW-t3", columnHeader3.Width.ToString());
			regkey.SetValue("kekkaW-t4", columnHeader4.Width.ToString());
			regkey.SetValue("kekkaW-t5", columnHeader5.Width.ToString());
			regkey.Close();
		}


		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// 使用されているリソースを後処理します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4,
																						this.columnHeader5});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listView1.Location = new System.Drawing.Point(0, 32);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(240, 262);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "かいすう";
			this.columnHeader1.Width = 50;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "もんだい";
			this.columnHeader2.Width = 50;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "こたえ";
			this.columnHeader3.Width = 38;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "けっか";
			this.columnHeader4.Width = 40;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "じかん";
			this.columnHeader5.Width = 47;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(78, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 20);
			this.button1.TabIndex = 1;
			this.button1.Text = "閉じる";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// KekkaForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Name = "KekkaForm";
			this.Load += new System.EventHandler(this.KekkaForm_Load);
			this.Closed += new System.EventHandler(this.KekkaForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button button1;
	}
}
