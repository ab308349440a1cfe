/*
 * Loads event texts from eve.txt in the given folder and shows one event at a time: a backdrop, a
 * dialogue frame, a picture cell and a title strip from sprite sheets, and the event's text.
 * SetEventNum picks the event and rebuilds the picture and title textures. Draw renders only while
 * the mode is 0, which SetMode(true) sets. End releases the textures, texts and event data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Cobj;

namespace CobjEvent
{
	public class CobjEventSystem : IDisposable
	{
		enum ST_Parts //パーツID
		{
			BACK_BLACK, //背景、グレースケール表示の為のもの
			WAKU, //会話枠
		}
		String FolderPath = "";
		Tex2D[] SystemTex = null;
		Tex2D EventTex = null;
		Tex2D TitleTex = null;
		//現在の状況
		int CurMode = -1; //表示無しがモード最初（0…表示、1…表示OFF、2…要請、3…描画リセット）
		int CurEventNum = -1; //現在再生中のイベント
		TextDraw Text = null; //文章を表示
		TextDraw TitleText = null; //タイトル表示用
		EventData Eve = null; //イベント文章データ
		//システム管理
		public CobjEventSystem (String texfolder)
		{
			//Texture用のPathをインスタンス化
			if (!Directory.Exists (texfolder))
				MessageBox.Show ("イベントデータ管理フォルダがありません：path=" + texfolder);
			else
				FolderPath = texfolder;
			Eve = new EventData (FolderPath + "/eve.txt");
			//文章表示用のテキスト初期化
			Text = new TextDraw (false, 11, Color.White, 8, 290, 36, true);
			//イベント管理用テクスチャ初期化
			SystemTex = new Tex2D[2];
			SystemTex [(int)ST_Parts.BACK_BLACK] = new Tex2D (1, FolderPath + "/system/EventSystem.png", 1, 1, 0, 0, 256, 256);
			SystemTex [(int)ST_Parts.BACK_BLACK].SetTexUV (0, 0, 0, 1, 1);
			SystemTex [(int)ST_Parts.WAKU] = new Tex2D (1, FolderPath + "/system/EventWaku.png", 512, 512, 5, 288, 512, 512);
			SystemTex [(int)ST_Parts.WAKU].SetTexUV (0, 0, 0, 512, 512);
			// Eve and Text must already exist here, because SetEventNum reads the message from Eve
			// and hands it to Text.
			SetEventNum (0);
		}
		//イベントモードに設定する
		public void SetMode (bool mode)
		{
			if (mode)
				CurMode = 0;
			else
				CurMode = 2;
		}
		//現在見ているイベントを移動させる
		public void SetEventNum (int eventnum)
		{
			CurEventNum = eventnum;
			// Two events share one picture file. For example, event 5 gives m2.png with dNum 256
			// and iR 1, so its title cell is at x 512, y 64.
			int num = eventnum / 2;
			int dNum = (eventnum % 2) * 256;
			//Texture用のパスを作成するよ
			String path = FolderPath + "/m" + num.ToString () + ".png";
			String pathT = FolderPath + "/title1.png";
			int iR = eventnum % 2;
			//ストーリー用テクスチャを作成
			EventTex = new Tex2D (2, path, 512, 512, 0, 0, 256, 256);
			// Both cells sit side by side in the row at height dNum.
			for (int i = 0; i < 2; i++)
				EventTex.SetTexUV (i, 256 * i, dNum, 256, 256);
			//タイトル用テクスチャを作成
			TitleTex = new Tex2D (1, pathT, 1024, 1024, 0, 0, 512, 32);
			TitleTex.SetTexUV (0, iR * 512, num * 32, 512, 32);
			//文章を設定
			Text.SetText (Eve.GetMainMessageData (eventnum));
		}
		//--Main
		public void Draw ()
		{
			// Every mode other than 0 draws nothing, including the value 2 that SetMode(false)
			// sets.
			if (CurMode != 0)
				return;
			// Parts are drawn in array order, backdrop first, then the frame, followed by the
			// picture, title and text.
			for (int i = 0; i < SystemTex.Length; i++)
				SystemTex [i].Draw ();
			EventTex.Draw ();
			TitleTex.Draw ();
			Text.Draw ();
		}

		public void Calc ()
		{
		}
		//--End
		public void End ()
		{
			//パーツの解放
			if (SystemTex != null) {
				for (int i=0; i < SystemTex.Length; i++) {
					SystemTex [i].End ();
					SystemTex [i] = null;
				}
			}
			if (EventTex != null) {
				EventTex.End ();
				EventTex = null;
			}
			if (TitleTex != null)
				TitleTex.End ();
			//テキストの解放
			if (Text != null)
				Text.End ();
			if (TitleText != null)
				TitleText.End ();
			//イベントデータの解放
			if (Eve != null)
				Eve.End ();
			Dispose ();
		}

		public void Dispose ()
		{
		}

		//--独自クラス
		class EventData : IDisposable
		{
			//Membar
			List<String> Data = null;
			List<String> Title = null;

			public EventData (String path)
			{ //文章を解析して@内に文章をIndexed化、それ以外はタイトルに格納
				// Each record is "@", one skipped line, "@", the title line, "@", then body lines
				// up to the next "@" or the end of the file. That closing "@" also opens the next
				// record, and any mismatch stops the parsing.
				StreamReader sr = new StreamReader (path, Encoding.GetEncoding ("shift_jis")); //Shift-Jisで読む
				String LineData = sr.ReadLine ();
				Data = new List<String> ();
				Title = new List<String> ();
				while (LineData != null) {
					if (LineData != "@")
						break;
					LineData = sr.ReadLine ();
					LineData = sr.ReadLine ();
					//タイトルを取得
					if (LineData != "@")
						break;
					LineData = sr.ReadLine ();
					Title.Add (LineData);
					//名前文章をはさむ
					LineData = sr.ReadLine ();
					if (LineData != "@")
						break;
					//文章を一つにまとめる
					String SubData = "";
					LineData = sr.ReadLine ();
					while (LineData != "@" && LineData != null) {
						// Every body line keeps a trailing newline.
						SubData += LineData + "\n";
						LineData = sr.ReadLine ();
					}
					Data.Add (SubData);
				}
				sr.Close ();
				sr.Dispose ();
			}

			public String GetMainMessageData (int num)
			{
				// The index is the zero-based record order, and there is no range check, so an
				// unknown number throws from the List indexer.
				return (Data [num]);
			}

			public void Dispose ()
			{
			}

			public void End ()
			{
				Data.Clear ();
				Dispose ();
			}
		}
	}
}
