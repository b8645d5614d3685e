/*
 * Runs a small life simulation on a 640x480 field. A pool of lifeMAX slots holds the creatures,
 * and a 16x16 grid holds ground nutrient. Each MainLoop call advances everything by one step. It
 * first turns a fresh left-button press into a new plant at the cursor, then refills the ground,
 * then steps each living slot through DoAnimal or DoPlant by its animaType and queues a sprite for
 * the ones still alive. Plants feed on the ground cell under them and reproduce through BornPlant,
 * which copies a parent's traits with small random changes into the lowest free slot. The
 * constructor must run before MainLoop, since it acquires the mouse, fills the ground and seeds
 * ten animals.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX.DirectInput;
using Device = Microsoft.DirectX.DirectInput.Device;


namespace testDx2
{
    class GameMain
    {
        /// <summary>
        /// Size of the lives pool. A slot is free while its isLiving is 0, and NewPlant and
        /// BornPlant refill free slots.
        /// </summary>
        private const int lifeMAX = 999;    //生き物の最大数

        private Control parent;             //呼び出したフォーム
        private Random rnd;                 //乱数
        private LinTex tex;                 //画像
        private Life[] lives;               //生き物たち
        /// <summary>
        /// Indexed [column, row], with each cell covering 40x30 pixels, so 16x16 cells span
        /// 640x480. Cells start at 35 and drop by one for each plant feeding on them per step.
        /// MainLoop raises them by one per step, up to 35.
        /// </summary>
        private int[,] ground;              //地面の栄養値
        private int lifeNum;                //最初に入れる生き物の数

        private Device DInDev;              //マウス用デバイス
        private MouseState nowMouse;        //現在のマウス状態
        /// <summary>
        /// 1 while the left button was down on the previous MainLoop call, so holding the button
        /// plants only once.
        /// </summary>
        private int prevPushed;             //前回ボタンを押していたか

        /// <summary>
        /// メインクラスの初期化
        /// </summary>
        /// <param name="frm">呼び出したフォーム</param>
        public GameMain(Control frm)
        {
            parent = frm;
            //マウス用デバイス
            DInDev = new Device(SystemGuid.Mouse);
            // Only button states are read from this device; the cursor position comes from
            // Cursor.Position in MainLoop.
            DInDev.Acquire();
            prevPushed = 0;

            //地面初期化
            ground = new int[16, 16];
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    ground[i, j] = 35;  //栄養値ちゃん
                }
            }



            //以下ゲームの初期化
            lives = new Life[lifeMAX];
            rnd = new Random();

            //生存者は０人から始めてくれ
            for (int i = 0; i < lifeMAX; i++)
            {
                // Every slot is marked free before seeding, so the free-slot searches later see
                // only the ten creatures added below.
                lives[i].isLiving = 0;
            }

            //生き物をしこたま入れておこう
            lifeNum = 10;
            int n;
            // Slots 0 to 9 become animals (animaType 10) at random positions with zero velocity.
            // DoAnimal picks each one's heading on its first step.
            for (n = 0; n < lifeNum; n++)
            {
                lives[n].isLiving = 1;
                lives[n].x = rnd.Next(640);
                lives[n].y = rnd.Next(480);
                lives[n].vx = 0.0f;
                lives[n].vy = 0.0f;
                lives[n].sx = 0.0f;
                lives[n].sy = 0.0f;
                lives[n].age = 0;
                lives[n].stage1 = 0;
                lives[n].stage2 = 0;
                lives[n].vitality = 70;
                lives[n].lifePoint = 60;
                lives[n].moveType = 0;
                lives[n].moveAge = 0;
                lives[n].lifetime = 100;
                lives[n].vitalMax = 100;
                lives[n].lifeMax = 100;
                lives[n].animaType = 10;    //動物
                lives[n].breedType = 0;
                lives[n].urgeSuvive = 0;
                lives[n].gendSuvive = 0;
                lives[n].geneSpan = 50;
                lives[n].poisonType = 0;
                lives[n].poisonPow = 0;
                lives[n].friendShip = 100;
                lives[n].legPower = 50;
                lives[n].armPower = 50;
                lives[n].color = 0xFFFF0000;
                lives[n].isRest = 0;
                lives[n].lazy = 0;
                lives[n].avdPlant = 0;
                lives[n].avdMover = 0;
                lives[n].lookout = 0;
                lives[n].appetite = 0;
            }

            //画像
            tex = DX.tm9.LoadTex(Comm.datDir + "star32.bmp");
        }

        /// <summary>
        /// ゲーム毎回の動き
        /// <para/>メインルーチン用
        /// </summary>
        public void MainLoop()
        {
            //マウス自体はどっちの装置でも動く
            nowMouse = DInDev.CurrentMouseState;
            byte[] bt = nowMouse.GetMouseButtons();
            // Edge detection: NewPlant runs only on the call where the button goes from up to
            // down. While the button is held, prevPushed stays 1 and no further plants appear.
            if (bt[0] != 0)
            {
                //左ボタンを押しただけなら新しい動きをするぜ
                if (prevPushed == 0)
                {
                    // Converts screen coordinates to the form's client area. NewPlant then rejects
                    // any point outside 640x480.
                    Point pt = parent.PointToClient(Cursor.Position);
                    NewPlant(pt.X, pt.Y);
                }
                prevPushed = 1;
            }
            else
            {
                prevPushed = 0;
            }

            //地面エネルギー補給
            for (int i = 0; i < 16; i++)
            {
                // The refill runs before creatures act. A cell drained to 0 last step therefore
                // offers 1 unit to the first plant that feeds on it this step.
                for (int j = 0; j < 16; j++)
                {
                    //地面エネルギーの補給
                    if (ground[i, j] < 35) ground[i, j]++;
                }
            }

            //生き物の動き
            for (int i = 0; i < lives.Length; i++)
            {
                if (lives[i].isLiving == 1)
                {
                    //種類によって動き方を変えるのじゃ
                    bool doLife;
                    // 10 is the only animal type. Every other value, including the 0 that NewPlant
                    // sets, is stepped as a plant.
                    if (lives[i].animaType == 10)
                    {   //動物編
                        doLife = DoAnimal(i);
                    }
                    else
                    {   //植物編
                        doLife = DoPlant(i);
                    }
                    if (doLife)
                    {   //生きていれば描画を担当
                        // Bit 1 of age flips every two steps, so the sprite pulses: ages 2 and 3
                        // draw at scale 1.0, while ages 0, 1, 4 and 5 draw at 1.1. The call passes
                        // a 31x31 source region starting at (sx, sy), the creature's position as
                        // destination, additive blending and priority 100.
                        if ((lives[i].age & 2) == 2)
                            DX.dx9.DrawTexR(tex, lives[i].sx, lives[i].sy, 31, 31, 1.0f, 1.0f, 0.0f, lives[i].x, lives[i].y, lives[i].color, BLmode.Add, 100);
                        else
                            DX.dx9.DrawTexR(tex, lives[i].sx, lives[i].sy, 31, 31, 1.1f, 1.1f, 0.0f, lives[i].x, lives[i].y, lives[i].color, BLmode.Add, 100);
                    }
                }
            }
        }

        /// <summary>
        /// 新しい植物を植える
        /// <para/>マウスボタン押下時とか
        /// </summary>
        /// <param name="x">位置　X座標</param>
        /// <param name="y">位置　Y座標</param>
        /// <returns>
        /// 出来た植物番号
        /// <para/>枯れたら番号も消えます
        ///  -1:出来ませんでした
        /// </returns>
        public int NewPlant(int x, int y)
        {
            // Only points inside the 640x480 field are planted; -1 tells the caller nothing was
            // created.
            if (x < 0 || x >= 640) return -1;
            if (y < 0 || y >= 480) return -1;

            int i = 0;
            //新しい植物の宿主を見つける
            for (int j = 0; j < lifeMAX; j++)
            {
                // Takes the lowest-numbered free slot, so slots freed by death are reused first.
                if (lives[j].isLiving == 0)
                {    //未使用発見。
                    i = j; break;
                }
            }
            //さぁ産ましよう
            lives[i].isLiving = 1;
            lives[i].x = x;
            lives[i].y = y;
            lives[i].vx = 0.0f;
            lives[i].vy = 0.0f;
            lives[i].sx = 0.0f;
            lives[i].sy = 0.0f;
            lives[i].age = 0;
            lives[i].stage1 = 0;
            lives[i].stage2 = 0;
            // A new plant starts with 33 life points and a lifetime of 90 steps. It reproduces at
            // age 54 (geneSpan).
            lives[i].vitality = 40;
            lives[i].lifePoint = 33;
            lives[i].moveType = 0;
            lives[i].moveAge = 0;
            lives[i].lifetime = 90;
            lives[i].vitalMax = 40;
            lives[i].lifeMax = 33;
            lives[i].animaType = 0;    //植物でスタート
            lives[i].breedType = 0;
            lives[i].urgeSuvive = 0;
            lives[i].gendSuvive = 0;
            lives[i].geneSpan = 54;
            lives[i].poisonType = 0;
            lives[i].poisonPow = 0;
            lives[i].friendShip = 100;
            lives[i].legPower = 50;
            lives[i].armPower = 50;
            lives[i].color = 0xFFFFFFFF;
            lives[i].isRest = 0;
            lives[i].lazy = 0;
            lives[i].avdPlant = 0;
            lives[i].avdMover = 0;
            lives[i].lookout = 0;
            lives[i].appetite = 0;

            return i;
        }

        /// <summary>
        /// 親を選んで子供を(変更を織り交ぜて)産む
        /// </summary>
        /// <param name="oldN">親</param>
        /// <returns>生まれた子の番号</returns>
        public int BornPlant(int oldN)
        {
            int i = 0;
            //新しい宿主を見つける
            for (int j = 0; j < lifeMAX; j++)
            {
                if (lives[j].isLiving == 0)
                {    //未使用発見。
                    i = j; break;
                }
            }
            //産ませよう
            lives[i].isLiving = 1;
            // Offspring land within 25 pixels of the parent on each axis, since Next(51) gives
            // 0..50. Out-of-range x becomes 0..25 below the edge or 614..639 above it, and y
            // likewise 0..25 or 454..479. This keeps DoPlant's ground index inside 0..15.
            lives[i].x = (int)lives[oldN].x - 25 + rnd.Next(51);
            if (lives[i].x < 0.0f) lives[i].x = rnd.Next(26);
            else if (lives[i].x >= 640.0f) lives[i].x = 639 - rnd.Next(26);

            lives[i].y = (int)lives[oldN].y - 25 + rnd.Next(51);
            if (lives[i].y < 0.0f) lives[i].y = rnd.Next(26);
            else if (lives[i].y >= 480.0f) lives[i].y = 479 - rnd.Next(26);

            lives[i].vx = 0.0f;
            lives[i].vy = 0.0f;
            // With a 1-in-20 chance, the sprite's source column moves right by 16. The cap means
            // sx only takes values 0, 16, ..., 128.
            lives[i].sx = lives[oldN].sx;
            if (rnd.Next(20) == 0 && lives[i].sx < 128.0f)
                lives[i].sx += 16.0f;
            lives[i].sy = 0.0f;
            lives[i].age = 0;
            lives[i].stage1 = 0;
            lives[i].stage2 = 0;
            // The child starts full: vitality and life points equal the parent's maxima, not its
            // current values.
            lives[i].vitality = lives[oldN].vitalMax;
            lives[i].lifePoint = lives[oldN].lifeMax;
            lives[i].moveType = 0;
            lives[i].moveAge = 0;
            // Lifetime drifts by -3..+3 per generation; for example, a 90-step parent gives 87 to
            // 93.
            lives[i].lifetime = lives[oldN].lifetime + rnd.Next(7) - 3;
            lives[i].vitalMax = lives[oldN].vitalMax;
            lives[i].lifeMax = lives[oldN].lifeMax;
            lives[i].animaType = lives[oldN].animaType;
            lives[i].breedType = 0;
            lives[i].urgeSuvive = 0;
            lives[i].gendSuvive = 0;
            lives[i].geneSpan = lives[oldN].geneSpan;
            lives[i].poisonType = lives[oldN].poisonType;
            lives[i].poisonPow = lives[oldN].poisonPow;
            lives[i].friendShip = 100;
            lives[i].legPower = 50;
            lives[i].armPower = 50;
            // Color is inherited with a 1-in-25 chance of dropping by 100, otherwise by 0..2, so a
            // lineage drifts over generations.
            if (rnd.Next(25) == 0)
                lives[i].color = lives[oldN].color - 100;
            else lives[i].color = (uint)(lives[oldN].color - rnd.Next(3));
            lives[i].isRest = 0;
            lives[i].lazy = 0;
            lives[i].avdPlant = 0;
            lives[i].avdMover = 0;
            lives[i].lookout = 0;
            lives[i].appetite = 0;

            return i;
        }

        /// <summary>
        /// 植物の細胞分裂と枯死の管理
        /// </summary>
        /// <param name="i">対象の植物」番号</param>
        /// <returns>
        /// true: 生存
        /// <para/>false: 枯死
        /// </returns>
        public bool DoPlant(int i)
        {
            lives[i].age++;     //寿命の変更

            //地面　位置のエネルギーと自身への設定+とその増減値
            int ix, iy;
            // Converts pixels to a ground cell, e.g. (639, 479) maps to [15, 15]. If that cell is
            // empty, the plant pays with a life point instead.
            ix = (int)lives[i].x / 40;
            iy = (int)lives[i].y / 30;

            //地面のエネルギーを消費　ないなら自身の体力の減少
            if (ground[ix, iy] < 1) lives[i].lifePoint--;
            else ground[ix, iy]--;

            // A plant older than its lifetime dies at once, before any reproduction this step.
            // Returning false tells MainLoop not to draw it.
            if (lives[i].age > lives[i].lifetime)
            {   //寿命切れ終了
                lives[i].isLiving = 0;
                return false;
            }
            // Past geneSpan, each step costs one life point. It also has a 1-in-30 chance to bud a
            // child whose lifetime gets 2 extra steps.
            if (lives[i].age > lives[i].geneSpan)
            {   //遺伝子レンジを超えた
                lives[i].lifePoint--;
                if (rnd.Next(30) == 0)
                {
                    int child = BornPlant(i);
                    lives[child].lifetime += 2;
                }
            }
            else if (lives[i].age == lives[i].geneSpan && lives[i].lifePoint >= (lives[i].lifeMax / 6))
            {   //産む時期。寿命の半分以下は無理だよ〜
                // Exactly at age geneSpan the plant reproduces once, provided it keeps at least a
                // sixth of lifeMax (33/6 = 5 for a new plant). Above two thirds (lifePoint*3 >
                // lifeMax*2, i.e. more than 22 of 33), the child gets lifeMax -2, geneSpan +1 and
                // lifetime +2. Below a third (under 11 of 33), it gets lifeMax +3, geneSpan -2 and
                // lifetime -2.
                int child = BornPlant(i);
                if ((lives[i].lifePoint * 3) > (lives[i].lifeMax) * 2)
                {
                    //今の生命が最大生命の2/3より多いなら更にパワーアップはず
                    lives[child].lifeMax -= 2;	//産みの親が瀕死
                    // Refills to the lowered maximum, since BornPlant copied the parent's larger
                    // lifeMax into lifePoint.
                    lives[child].lifePoint = lives[child].lifeMax;
                    lives[child].geneSpan += 1;	//遺伝子レンジの増加
                    lives[child].lifetime += 2;
                }
                else if (lives[i].lifePoint < (lives[i].lifeMax / 3))
                {
                    //今の生命が最大生命の1/3未満なら産まれる子供も弱いはず
                    lives[child].lifeMax += 3;
                    lives[child].geneSpan -= 2;
                    lives[child].lifetime -= 2;
                }


            }

            // Checked after feeding and reproduction, so a plant that buds this step can still die
            // in the same step. Its freed slot is then open to the next NewPlant or BornPlant.
            if (lives[i].lifePoint < 1)
            {   //死亡
                lives[i].isLiving = 0;
                return false;
            }
            //生きているのでtrueを返す
            return true;
        }


        /// <summary>
        /// 生き物の動き
        /// <para/>1個ずつ動かすよー
        /// </summary>
        /// <param name="i">生き物ナンバー</param>
        /// <returns>
        /// true: 生存
        /// <para/>false: 枯死
        /// </returns>
        public bool DoAnimal(int i)
        {
            lives[i].age++;     //寿命の変更
            // stage1 0 means no heading yet. The first step only picks one, and movement starts on
            // the next step.
            if (lives[i].stage1 == 0)
            {   //まだ移動してない
                lives[i].stage1 = 1;
                // legPower 50 gives 0.5 pixels per step, and rd*6.28 spreads the heading over
                // about one full turn.
                float speed = lives[i].legPower / 100.0f;
                double rd = rnd.NextDouble();

                lives[i].vx = (float) (speed * Math.Cos(rd * 6.28));      //足の強さにより移動量、移動方向はランダム
                lives[i].vy = (float) (speed * Math.Sin(rd * 6.28));
            }
            else if (lives[i].stage1 == 1)
            {   //移動中
                lives[i].x += lives[i].vx;
                lives[i].y += lives[i].vy;
                //画面端か１
                if (lives[i].x < 0 || lives[i].x > 640)
                {
                    // On leaving 0..640, the axis velocity is reversed and the creature steps
                    // back, undoing this step's move on that axis.
                    lives[i].vx = -lives[i].vx;
                    lives[i].x += lives[i].vx;
                }
                if (lives[i].y < 0 || lives[i].y > 480)
                {
                    lives[i].vy = -lives[i].vy;
                    lives[i].y += lives[i].vy;
                }
            }

            // Animals never die here; they keep their slot and are drawn on every step.
            return true;
        }
    }
}
