/*
 * Keeps one Direct3D texture per file name and shares it by reference count. LoadTex returns the
 * already-loaded LinTex when the same name string was loaded before, raising linkNum. Otherwise it
 * checks that the image size is a power of two, loads it and records it. RemoveTex lowers the
 * count and frees the texture when it reaches 0. texList and nameList are parallel, so index i of
 * one belongs with index i of the other, and both change together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace testDx2
{
    /// <summary>
    /// リンクテクスチャ
    /// <para>リンクしている項目の個数もあるもの</para>
    /// </summary>
    class LinTex
    {               
        /// <summary>
        /// テクスチャ本体のデータ
        /// </summary>
        public Microsoft.DirectX.Direct3D.Texture tex;
        /// <summary>
        /// テクスチャの幅(4,8,16,32,64,128,256,512,1024等)
        /// </summary>
        public int width;
        /// <summary>
        /// テクスチャの高さ(4,8,16,32,64,128,256,512,1024等)
        /// </summary>
        public int height;
        /// <summary>
        /// 使われている回数
        /// <para>０の時は未使用扱いにする</para>
        /// </summary>
        public int linkNum;
    }

    /// <summary>
    /// テクスチャのクラスだ
    /// </summary>
    class TexManager
    {
        private List<LinTex> texList;     //テクスチャ本体リスト
        private List<String> nameList;    //テクスチャ名　サイズがネックだからね。
        Device dev = null;                  //この前提としているデバイス

        /// <summary>
        /// テクスチャ管理の初期化
        /// </summary>
        /// <param name="dDevice">デバイス</param>
        public TexManager(Device dDevice)
        {
            //リストを初期化して完了
            dev = dDevice;
            texList = new List<LinTex>();
            nameList = new List<String>();
        }


        /// <summary>
        /// テクスチャの登録解除
        /// </summary>
        /// <param name="lTex">リンクしたテクスチャ</param>
        public void RemoveTex(LinTex lTex)
        {
            // Matches the LinTex by reference, not by name.
            for (int i = 0; i < nameList.Count; i++)
            {
                if (lTex == texList[i])
                {
                    lTex.linkNum--;
                    // Other holders keep sharing the texture until the count falls below 1.
                    if (lTex.linkNum < 1)
                    {
                        lTex.tex.Dispose();
                        lTex.tex = null;
                        // Freed, it leaves both lists: its name loads anew, and a further
                        // RemoveTex finds nothing.
                        texList.RemoveAt(i);
                        nameList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// テクスチャをリストから検索し、テクスチャを返す
        /// </summary>
        /// <param name="fname">ファイル名</param>
        /// <returns>LintTex型のテクスチャ</returns>
        public LinTex LoadTex(string fname)
        {
            //テクスチャ名を頭から順にテクスチャを検索する
            for (int i = 0; i < nameList.Count; i++)
            {
                // Exact string match: the same file reached through a different path string loads
                // a second copy.
                if (fname == nameList[i])
                {
                    texList[i].linkNum++;
                    return texList[i];
                }
            }

            //ファイルの幅と長さを2の累乗数かチェックする
            Bitmap bitmap;
            int tWidth;		//画像の幅（テクスチャ）
            int tHeight;		//画像の高さ（テクスチャ）

            //ファイル名から画像のサイズを取り出す
            bitmap = new Bitmap(fname);
            tWidth = bitmap.Width;
            tHeight = bitmap.Height;

            //高さと横の幅が２の累乗かどうか判断する。
            if (tWidth == 0 || tHeight == 0)
            { //読み込みが失敗だと**
                // A zero size is rejected here first, because the halving loops below never end on
                // 0.
                bitmap.Dispose();
                return null;
            }
            // Strips trailing zero bits, and only a power of two reduces to 1. For example, 32
            // becomes 1 and passes, while 48 becomes 3 and fails.
            while ((tWidth & 1) == 0)
            {
                tWidth = tWidth >> 1;
            }
            while ((tHeight & 1) == 0)
            {
                tHeight = tHeight >> 1;
            }
            if (tWidth > 1 || tHeight > 1)
            { //2 の累乗でなければ失敗
                bitmap.Dispose();
                return null;
            }


            //ここからが本番
            tWidth = bitmap.Width;
            tHeight = bitmap.Height;
            bitmap.Dispose();

            //ファイルから読み込むぞ
            Texture tmpTex;
            // The size stored below comes from the bitmap above, and DrawTexR divides by it to get
            // texture coordinates.
            tmpTex = TextureLoader.FromFile(dev, fname);

            //よみこんだファイルを格納するテクスチャ構造体に設定する。
            LinTex addTex = new LinTex();
            addTex.width = tWidth;
            addTex.height = tHeight;
            // The caller holds the first link. Each matching LoadTex adds one, and each RemoveTex
            // removes one.
            addTex.linkNum = 1;
            addTex.tex = tmpTex;

            //リストに追加する
            texList.Add(addTex);
            nameList.Add(fname);
            return addTex;
        }
    }
}
