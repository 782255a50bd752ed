/*
 * Runs a ten-question arithmetic drill in which each question is two random numbers from 0 to 9
 * joined by + or -, shown in label1 and timed from the moment it appears. button1_Click checks the
 * answer and stores it in the static Dat slot for the current Userd.kaisu, then advances the
 * count. After the tenth answer it opens the result dialog and wraps the count back to 1. Dat and
 * Userd are static so other code, such as the tests, can read them.
 */
using System;
using System.Windows.Forms;

namespace keisanWM
{
	// 利用者のデータ
	public struct Riyousha
	{
		public bool kanji;		// 漢字で表示するか
		public int kaisu;		// いま出している問題の回数
	}

	// 1問ぶんのデータ
	public struct Mondai
	{
		public int x1;
		public int x2;
		public string mark;		// "+" か "-"
		public bool kekka;		// 正解ならtrue
		public int jikan;		// 答えるまでの時間(ミリ秒)
	}

	public class MainForm : System.Windows.Forms.Form
	{
		public static Riyousha Userd;
		public static Mondai[] Dat = new Mondai[11];	// 1回10問、0番は使わない
		private static Random rnd = new Random();
		/// <summary>
		/// Holds Environment.TickCount taken when the question was shown; button1_Click subtracts
		/// it to get the elapsed milliseconds.
		/// </summary>
		private int kaishi;		// 問題を出した時刻

		public MainForm()
		{
			InitializeComponent();
			Userd.kaisu = 1;
			MondaiDasu();
		}

		// ミリ秒を「秒.1桁」の文字にする(切り捨て)
		public static string MiribyotoMoji(int jikan)
		{
			// Worked values: 2390 becomes "2" + "." + "3" = "2.3", and 12000 becomes "12.0".
			return (jikan / 1000).ToString() + "." + (jikan % 1000 / 100).ToString();
		}

		// 新しい問題を出す
		private void MondaiDasu()
		{
			// Userd.kaisu must already be 1 to 10 here, which is why the constructor sets it
			// first.
			int i = Userd.kaisu;
			// Next(10) gives 0 to 9, so a subtraction can be negative, for example 7 - 9 = -2.
			Dat[i].x1 = rnd.Next(10);
			Dat[i].x2 = rnd.Next(10);
			if (rnd.Next(2) == 0)
				Dat[i].mark = "+";
			else
				Dat[i].mark = "-";
			label1.Text = Dat[i].x1.ToString() + " " + Dat[i].mark + " " + Dat[i].x2.ToString() + " =";
			kaishi = Environment.TickCount;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// 「こたえる」ボタン
			int kotae;
			// A non-numeric or empty box leaves the question, the timer start and the count
			// unchanged.
			if (!int.TryParse(textBox1.Text, out kotae))
				return;		// 数字でなければ何もしない

			int i = Userd.kaisu;
			if (Dat[i].mark == "+")
				Dat[i].kekka = (kotae == Dat[i].x1 + Dat[i].x2);
			else
				Dat[i].kekka = (kotae == Dat[i].x1 - Dat[i].x2);
			Dat[i].jikan = Environment.TickCount - kaishi;
			// The count advances only after the current slot is filled, so the next question
			// writes the next slot.
			Userd.kaisu++;
			textBox1.Text = "";
			textBox1.Focus();

			if (Userd.kaisu > 10) {
				// 10問終わったら結果を見せて、また1問目から
				button2_Click(sender, e);
				Userd.kaisu = 1;
			}
			MondaiDasu();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// 「けっか」ボタン
			KekkaForm kekka = new KekkaForm();
			kekka.ShowDialog();
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			Userd.kanji = checkBox1.Checked;
		}


		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 20F);
			this.label1.Location = new System.Drawing.Point(16, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 36);
			this.label1.TabIndex = 0;
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("MS UI Gothic", 14F);
			this.textBox1.Location = new System.Drawing.Point(16, 56);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(80, 26);
			this.textBox1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(112, 58);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 2;
			this.button1.Text = "こたえる";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(16, 100);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 24);
			this.button2.TabIndex = 3;
			this.button2.Text = "けっか";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(112, 100);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(80, 24);
			this.checkBox1.TabIndex = 4;
			this.checkBox1.Text = "かんじ";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// MainForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 140);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Name = "MainForm";
			this.Text = "けいさん";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.CheckBox checkBox1;
	}
}
