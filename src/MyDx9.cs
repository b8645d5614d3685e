/*
 * Wraps a Direct3D 9 device as a 2D sprite batcher. Drawing calls don't draw at once; they fill a
 * fixed list of up to 1024 quads. DrawTexR and DrawFill turn a request into four screen-space
 * corners, texture coordinates, a color and a blend mode. Rendering builds pre-transformed
 * vertices from each entry, switches texture only when it changes, sets blend states per entry,
 * presents the frame and empties the list. Queue calls belong between two Rendering calls; any
 * entry beyond the 1024th in one frame is dropped. Dispose releases the font and then the device.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.Windows.Forms;

namespace testDx2
{
    internal class MyDx9 : IDisposable
    {
        public Device dDevice = null;   //DirectXのデバイスだ

        /// <summary>
        /// 描画登録関連　つまり、DrawListを作る必要がある
        /// </summary>
        private Microsoft.DirectX.Direct3D.Font dxFont = null;	//フォント

        private List<Microsoft.DirectX.Direct3D.VertexBuffer> vertList = null;  //描画用の点の集合だ
        private DrawPart[] drawList = null;           //描画登録データ本体だ
        /// <summary>
        /// Number of entries queued for the current frame, which is also the index of the next free
        /// one. Rendering resets it to 0.
        /// </summary>
        private int dListN;           //上の現在値

        private const int dListSize = 1024;		//描画リストのサイズ

        private uint count;         //描画回数

        /// <summary>
        /// A LinTex whose tex is null; entries using it draw without texture, with vertex color
        /// only.
        /// </summary>
        private LinTex nulltex;     //元テクスチャ


        /// <summary>
        /// DirectXの初期化
        /// </summary>
        /// <param name="winParent">ウィンドウのフォーム領域</param>
        public MyDx9(Control winParent)
        {
            //デバイスを作成するときの設定用構造体だよー
            PresentParameters dDevicePresentParameters = new PresentParameters();

            //ウィンドウ設定にして、スワップエフェクトを破棄に、
            dDevicePresentParameters.Windowed = true;
            // Discard lets the driver throw away the back buffer after Present, which fits a frame
            // that is fully cleared and redrawn each time.
            dDevicePresentParameters.SwapEffect = Microsoft.DirectX.Direct3D.SwapEffect.Discard;
            //リフレッシュレートに同期させない設定にしているのがポイントだぞ
            dDevicePresentParameters.PresentationInterval = PresentInterval.Immediate;

            //ハードウェア頂点処理で試してみて、ダメだったらソフトウェア頂点処理でいく
            try
            {		//ハードウェア頂点処理で作ろうとして、
                // Uses adapter 0. If creation with hardware vertex processing throws
                // DirectXException, the catch retries with software vertex processing, still on
                // the hardware device type.
                dDevice = new Device(0, DeviceType.Hardware, winParent, CreateFlags.HardwareVertexProcessing, dDevicePresentParameters);
            }
            catch (DirectXException)
            {	//だめだったらソフトウェア頂点処理で作る
                dDevice = new Device(0, DeviceType.Hardware, winParent, CreateFlags.SoftwareVertexProcessing, dDevicePresentParameters);
            }

            //カリングなし　今回は裏も見える仕様にしてあるよー
            dDevice.RenderState.CullMode = Cull.None;

            //ライティングはOffだぞ
            dDevice.RenderState.Lighting = false;

            //透過処理を使うのでON
            dDevice.RenderState.AlphaBlendEnable = true;

            //単色塗り以外で透過処理をするときの処理内容
            dDevice.SetTextureStageState(0, TextureStageStates.AlphaOperation, (int)TextureOperation.Modulate);		//テクスチャと頂点の色を乗算する
            // With Modulate, a pixel's alpha is the texture alpha times the vertex color's alpha,
            // so the vertex color can fade a sprite.
            dDevice.SetTextureStageState(0, TextureStageStates.AlphaArgument1, (int)TextureArgument.TextureColor);		//テクスチャ色を描かれ方１にセット
            dDevice.SetTextureStageState(0, TextureStageStates.AlphaArgument2, (int)TextureArgument.Current);			//頂点の色を描かれ方２にセット


            //フォントとか初期化
            CreateDeviceObject();
        }

        /// <summary>
        /// このクラスの終了処理
        /// </summary>
        public void Dispose()
        {
            // The font is released before the device it was created on.
            dxFont.Dispose();
            if (dDevice != null)
            {
                dDevice.Dispose();
            }

        }


        /// <summary>
        /// リソースの作成
        /// </summary>
        private void CreateDeviceObject()
        {
            //フォントを作っておく
            dxFont = new Microsoft.DirectX.Direct3D.Font(dDevice,16,0,FontWeight.Normal,0,false,CharacterSet.ShiftJIS,
                Precision.Default,FontQuality.AntiAliased,PitchAndFamily.DefaultPitch,"ＭＳ ゴシック");



            //頂点配列を作ろうじゃないか！
            vertList = new List<VertexBuffer>();

            //描画登録リストも空に初期化。
            drawList = new DrawPart[dListSize];
            for (int i = 0; i < dListSize; i++)
            {
                drawList[i].isUsed = false;
            }
            dListN = 0;


            //ヌルテクスチャを作っとく
            nulltex = new LinTex();
            nulltex.tex = null;
        }


        /// <summary>
        /// 描画処理
        /// </summary>
        public void Rendering()
        {
            // Only the render target is cleared; no depth buffer is involved.
            dDevice.Clear(ClearFlags.Target, System.Drawing.Color.FromArgb(0x00001122), 1.0f, 0);

            //ここに描画処理を描く。
            dDevice.BeginScene();
            // Starting from nulltex means the first textured entry triggers a SetTexture. The
            // check below compares LinTex references, so switches happen only between different
            // LinTex objects.
            LinTex nowTexture = nulltex;                //現在登録されているテクスチャ
            dDevice.SetTexture(0, nowTexture.tex);            //テクスチャを教える

            // Transformed vertices are already in screen pixels, so the dx/dy corners are used as
            // given with no world, view or projection transform.
            dDevice.VertexFormat = CustomVertex.TransformedColoredTextured.Format;

            CustomVertex.TransformedColoredTextured[] v = new CustomVertex.TransformedColoredTextured[4];

            //リスト登録されたものを描画する。たぶん、上から順だよ
            for (int i = 0; i < dListN; i++)
            {
                // Before rotation, corners 0..3 run top-left, top-right, bottom-right,
                // bottom-left, each paired with the matching texture corner. As a triangle fan
                // they form triangles 0-1-2 and 0-2-3.
                v[0] = new CustomVertex.TransformedColoredTextured(drawList[i].dx0, drawList[i].dy0, 0.0f, 1.0f, drawList[i].color, drawList[i].ssx, drawList[i].ssy);
                v[1] = new CustomVertex.TransformedColoredTextured(drawList[i].dx1, drawList[i].dy1, 0.0f, 1.0f, drawList[i].color, drawList[i].sex, drawList[i].ssy);
                v[2] = new CustomVertex.TransformedColoredTextured(drawList[i].dx2, drawList[i].dy2, 0.0f, 1.0f, drawList[i].color, drawList[i].sex, drawList[i].sey);
                v[3] = new CustomVertex.TransformedColoredTextured(drawList[i].dx3, drawList[i].dy3, 0.0f, 1.0f, drawList[i].color, drawList[i].ssx, drawList[i].sey);
                drawList[i].isUsed = false;		//登録情報は未登録モードに

                //テクスチャが違ったら切り替える
                if (drawList[i].texture != nowTexture)
                {
                    dDevice.SetTexture(0, drawList[i].texture.tex);
                    nowTexture = drawList[i].texture;
                }
                //ブレンドモードをセットするぞ。単純色塗りが必要な場合は特別に考えよう
                switch (drawList[i].blendMode)
                {
                    //普通のブレンド
                    case BLmode.Normal:
                        // Each case sets all three blend states; a mode not listed keeps whatever
                        // the previous entry set. Normal is standard alpha blending: src*alpha +
                        // dst*(1-alpha).
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
                        dDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        dDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
                        break;
                    //加算処理
                    case BLmode.Add:
                        // Additive: src + dst, so overlapping sprites brighten.
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
                        dDevice.RenderState.SourceBlend = Blend.One;
                        dDevice.RenderState.DestinationBlend = Blend.One;
                        break;
                    //半加算処理
                    case BLmode.AddAlph:
                        // src*alpha + dst: additive, scaled by the source alpha.
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
                        dDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        dDevice.RenderState.DestinationBlend = Blend.One;
                        break;
                    //乗算処理
                    case BLmode.Module:
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
                        // Multiply: the result is dst times the source color.
                        dDevice.RenderState.SourceBlend = Blend.Zero;
                        dDevice.RenderState.DestinationBlend = Blend.SourceColor;
                        break;
                    //減算処理
                    case BLmode.Sub:
                        // RevSubtract gives dst*(1 - src color) - 0, darkening the target by the
                        // source color.
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.RevSubtract;
                        dDevice.RenderState.SourceBlend = Blend.Zero;
                        dDevice.RenderState.DestinationBlend = Blend.InvSourceColor;
                        break;
                    //反転処理
                    case BLmode.Not:
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
                        // src*(1 - dst color) + dst*(1 - src color), which inverts the target
                        // where a bright source covers it.
                        dDevice.RenderState.SourceBlend = Blend.InvDestinationColor;
                        dDevice.RenderState.DestinationBlend = Blend.InvSourceColor;
                        break;
                    //フラッシュモード。完全に上書きする
                    case BLmode.Flash:
                        dDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
                        // src*1 + dst*0: the source overwrites the target, ignoring alpha.
                        dDevice.RenderState.SourceBlend = Blend.One;
                        dDevice.RenderState.DestinationBlend = Blend.Zero;
                        break;
                }
                //描画
                dDevice.DrawUserPrimitives(PrimitiveType.TriangleFan, 2/*ポリゴン数*/, v);

            }

            //FPSの表示（暇なので、ここに…）
            count++;
            // Drawn after the queued entries, so the FPS text sits on top; count tallies the
            // rendered frames.
            dxFont.DrawText(null, "FPS: " + FPS.nowFPS.ToString(), 0, 0, System.Drawing.Color.White);

            dDevice.EndScene();
            // Because of PresentInterval.Immediate, this presents without waiting for vertical
            // sync.
            dDevice.Present();

            //最後にクリアしておくことにす。
            dListN = 0;					//描画リストのドローカウントをクリア

        }

        /// <summary>
        /// 通常の画像描画処理
        /// </summary>
        /// <param name="tex">テクスチャ</param>
        /// <param name="sx">ソースX</param>
        /// <param name="sy">ソースY</param>
        /// <param name="sw">幅</param>
        /// <param name="sh">高さ</param>
        /// <param name="ww">幅の伸縮率(1.0f)</param>
        /// <param name="hh">高さの伸縮率(1.0f)</param>
        /// <param name="rot">回転角度　0.0～1.0f</param>
        /// <param name="dx">デスティネーションX</param>
        /// <param name="dy">デスティネーションY</param>
        /// <param name="col">頂点色(0xff00ff00)とか</param>
        /// <param name="blend">ブレンドモード</param>
        /// <param name="pri">プライオリティ(0～)大きいほど手前</param>
        public void DrawTexR(LinTex tex, float sx, float sy, float sw, float sh, float ww, float hh, float rot,
            float dx, float dy, uint col, BLmode blend, uint pri)
        {



            //ドローリストが溢れるなら描画しない(^^;
            if (dListN >= dListSize) return;

            //テクスチャのソース位置を更新
            drawList[dListN].isUsed = true;
            // Only the LinTex reference is stored, and Rendering reads its tex later, so the
            // texture must stay loaded until this frame is rendered.
            drawList[dListN].texture = tex;
            // Converts the pixel source rectangle to 0..1 texture coordinates. With a
            // 64-pixel-wide texture, sx 16 and sw 31 give ssx 0.25 and sex 47/64 ≈ 0.734.
            drawList[dListN].ssx = sx / tex.width;
            drawList[dListN].ssy = sy / tex.height;
            drawList[dListN].sex = (sx + sw) / tex.width;
            drawList[dListN].sey = (sy + sh) / tex.height;


            //回転後の座標割出
            float ax = sw * ww / 2;
            // ax and ay are half the scaled size, so the quad is centered on (dx, dy). For
            // example, sw 31 at ww 1.1 gives ax 17.05, spanning x from dx-17.05 to dx+17.05.
            float ay = sh * hh / 2;
            //回転角がゼロの時は回転しない
            if (rot == 0.0f)
            {
                drawList[dListN].dx0 = -ax + dx;
                drawList[dListN].dy0 = -ay + dy;
                drawList[dListN].dx1 = ax + dx;
                drawList[dListN].dy1 = -ay + dy;
                drawList[dListN].dx2 = ax + dx;
                drawList[dListN].dy2 = ay + dy;
                drawList[dListN].dx3 = -ax + dx;
                drawList[dListN].dy3 = ay + dy;
            }
            else
            {
                // rot is measured in turns, so 0.25 becomes π/2, giving SIN 1 and COS about 0.
                // Corner 0 then moves from (-ax, -ay) to (ay, -ax) relative to the center.
                rot = (float)(rot * Math.PI * 2);
                double SIN, COS;

                SIN = Math.Sin(rot);
                COS = Math.Cos(rot);
                drawList[dListN].dx0 = (float)(-COS * ax + (SIN) * ay + dx);
                drawList[dListN].dy0 = (float)(-(SIN) * ax - COS * ay + dy);
                drawList[dListN].dx1 =  (float)(COS * ax + (SIN) * ay + dx);
                drawList[dListN].dy1 =  (float)((SIN) * ax - COS * ay + dy);
                drawList[dListN].dx2 =  (float)(COS * ax - (SIN) * ay + dx);
                drawList[dListN].dy2 =  (float)((SIN) * ax + COS * ay + dy);
                drawList[dListN].dx3 = (float)(-COS * ax - (SIN) * ay + dx);
                drawList[dListN].dy3 =  (float)(-(SIN) * ax + COS * ay + dy);
            }

            drawList[dListN].color = (int)col;
            drawList[dListN].blendMode = blend;
            drawList[dListN].zFront = pri;


            dListN++;   //描画リストが一件増えたよ##
        }

        /// <summary>
        /// 塗りつぶし処理
        /// </summary>
        /// <param name="dx">デスティネーションX</param>
        /// <param name="dy">デスティネーションY</param>
        /// <param name="sw">幅</param>
        /// <param name="sh">高さ</param>
        /// <param name="col">頂点色(0xff00ff00)とか</param>
        /// <param name="blend">ブレンドモード</param>
        /// <param name="pri">プライオリティ(0～)大きいほど手前</param>
        public void DrawFill(float dx, float dy, float sw, float sh, uint col, BLmode blend, uint pri)
        {
            //ドローリストが溢れるなら描画しない(^^;
            if (dListN >= dListSize) return;

            //テクスチャのソース位置は形式のみ入れる
            drawList[dListN].isUsed = true;
            // DrawFill uses nulltex and the full 0..1 texture range. Unlike DrawTexR, (dx, dy)
            // here is the top-left corner rather than the center, and nothing is rotated.
            drawList[dListN].texture = nulltex;
            drawList[dListN].ssx = 0.0f;
            drawList[dListN].ssy = 0.0f;
            drawList[dListN].sex = 1.0f;
            drawList[dListN].sey = 1.0f;

            drawList[dListN].dx0 = dx;
            drawList[dListN].dy0 = dy;
            drawList[dListN].dx1 = dx+sw;
            drawList[dListN].dy1 = dy;
            drawList[dListN].dx2 = dx+sw;
            drawList[dListN].dy2 = dy+sh;
            drawList[dListN].dx3 = dx;
            drawList[dListN].dy3 = dy+sh;

            drawList[dListN].color = (int)col;
            drawList[dListN].blendMode = blend;
            drawList[dListN].zFront = pri;

            dListN++;   //描画リストが一件増えたよ##

        }
    }
}
