using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace testDx2
{
    /// <summary>
    /// Shared access point for the Direct3D wrapper and texture manager; both are set in Main
    /// before the game object is built, and dx9 stays null until then.
    /// </summary>
    static class DX
    {
        public static MyDx9 dx9 = null; //D3D9

        public static TexManager tm9; //テクスチャ管理
    }

    //ブレンドモード
    enum BLmode
    {
        /// <summary>
        /// Order matters if values are stored or compared as integers; append new modes at the end
        /// to keep existing numbers.
        /// </summary>
        Normal,
        Add,
        AddAlph,
        Sub,
        Module,
        Not,
        Flash
    }

    /// <summary>
    /// 1Part 描画単位
    /// </summary>
    struct DrawPart
    {
        /// <summary>
        /// 使われている?
        /// </summary>
        public bool isUsed;

        /// <summary>
        /// テクスチャ
        /// </summary>
        public LinTex texture;

        /// <summary>
        /// 頂点 ARGB
        /// </summary>
        public int color;

        /// <summary>
        /// 頂点0 X
        /// </summary>
        public float dx0;

        /// <summary>
        /// 頂点0 Y
        /// </summary>
        public float dy0;

        /// <summary>
        /// 頂点1 X
        /// </summary>
        public float dx1;

        /// <summary>
        /// 頂点1 Y
        /// </summary>
        public float dy1;

        /// <summary>
        /// 頂点2 X
        /// </summary>
        public float dx2;

        /// <summary>
        /// 頂点2 Y
        /// </summary>
        public float dy2;

        /// <summary>
        /// 頂点3 X
        /// </summary>
        public float dx3;

        /// <summary>
        /// 頂点3 Y
        /// </summary>
        public float dy3;

        /// <summary>
        /// テクスチャ座標表示用(切り出し時に使う)
        /// </summary>
        public float ssx, ssy, sex, sey;

        /// <summary>
        /// 描き方
        /// </summary>
        public BLmode blendMode;

        /// <summary>
        /// 前後関係 計算後、z方向の位置が格納される
        /// </summary>
        public uint zFront;
    }

    /// <summary>
    /// Per-creature state. Each field holds one value; no behaviour is attached here, so the ranges
    /// and meanings depend on the code that fills them.
    /// </summary>
    struct Life
    {
        /// <summary>
        /// 位置x
        /// </summary>
        public float x;

        /// <summary>
        /// 位置y
        /// </summary>
        public float y;

        /// <summary>
        /// 速度x
        /// </summary>
        public float vx;

        /// <summary>
        /// 速度y
        /// </summary>
        public float vy;

        /// <summary>
        /// 大きさx
        /// </summary>
        public float sx;

        /// <summary>
        /// 大きさy
        /// </summary>
        public float sy;

        /// <summary>
        /// 生きているか
        /// </summary>
        public int isLiving;

        /// <summary>
        /// 年齢
        /// </summary>
        public int age;

        /// <summary>
        /// 画像1
        /// </summary>
        public int stage1;

        /// <summary>
        /// 画像2
        /// </summary>
        public int stage2;
    /// <summary>
    /// 体力
    /// </summary>
        public int vitality;

        /// <summary>
        /// 命力
        /// </summary>
        public int lifePoint;

        /// <summary>
        /// 移動タイプ
        /// </summary>
        public int moveType;

        /// <summary>
        /// 移動年齢
        /// </summary>
        public int moveAge;

        /// <summary>
        /// 寿命
        /// </summary>
        public int lifetime;

        /// <summary>
        /// 最大許容体力
        /// </summary>
        public int vitalMax;

        /// <summary>
        /// 最大命力
        /// </summary>
        public int lifeMax;

        /// <summary>
        /// 動物タイプ(植物 動物)
        /// </summary>
        public int animaType;

        /// <summary>
        /// 繁殖タイプ
        /// </summary>
        public int breedType;

        /// <summary>
        /// 生き残る欲求
        /// </summary>
        public int urgeSuvive;

        /// <summary>
        /// 子孫を残す欲求
        /// </summary>
        public int gendSuvive;

        /// <summary>
        /// 遺伝世代
        /// </summary>
        public int geneSpan;

        /// <summary>
        /// 毒タイプ
        /// </summary>
        public int poisonType;

        /// <summary>
        /// 毒の強さ
        /// </summary>
        public int poisonPow;

        /// <summary>
        /// 友好度
        /// </summary>
        public int friendShip;

        /// <summary>
        /// 脚力
        /// </summary>
        public int legPower;

        /// <summary>
        /// 腕力
        /// </summary>
        public int armPower;

        /// <summary>
        /// 色
        /// </summary>
        public uint color;

        /// <summary>
        /// 静止しているか
        /// </summary>
        public int isRest;

        /// <summary>
        /// 怠惰度
        /// </summary>
        public int lazy;

        /// <summary>
        /// 植物避け度
        /// </summary>
        public int avdPlant;

        /// <summary>
        /// 動物避け度
        /// </summary>
        public int avdMover;

        /// <summary>
        /// 周りを気にする度
        /// </summary>
        public int lookout;

        /// <summary>
        /// 食欲
        /// </summary>
        public int appetite;
    }
}
