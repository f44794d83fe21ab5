/*
 * Runs a mouse-aimed shooting game in three phases: a start screen, a play field where zombies
 * walk leftward and are shot, and a win or loss screen. Update reads the mouse once per frame into
 * MState, which Draw later reuses for the crosshair. Everything else flows through shared fields:
 * start, win and loss select the phase, bullets, bulletCount and score feed the display, and
 * difficulty decides how many of the five zombies move, respawn and are drawn. LoadContent
 * supplies the textures, font and sounds that both Update and Draw rely on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;

namespace zombie_scroller
{
    public class Game1 : Game
    {
        private GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        private Texture2D zombieWalk1Sprite;
        private Texture2D zombieWalk2Sprite;
        private Texture2D crossHairSprite;
        private Texture2D BackRound;
        private Texture2D startButtonSprite;
        private Texture2D BulletSprite;
        private SpriteFont gameFont;
        private SoundEffect gunshot;
        private SoundEffect emptyGunshot;
        private SoundEffect zombieDeath;
        private SoundEffect reload;
        private SoundEffect victory;
        private SoundEffect lossEffect;
        /// <summary>
        /// Radius in pixels of the circle around a zombie's position that counts as a hit. Draw
        /// also subtracts it from both coordinates when placing the zombie sprite.
        /// </summary>
        private const int zombieRadius = 25;
        private const int crosshairRadius = 25;
        /// <summary>
        /// Zombies 1 to 3 take part at difficulty 1, zombies 1 to 4 at difficulty 2, and all five
        /// at difficulty 3, for movement, respawn and drawing alike.
        /// </summary>
        zombie zombie1 = new zombie();
        zombie zombie2 = new zombie();
        zombie zombie3 = new zombie();
        zombie zombie4 = new zombie();
        zombie zombie5 = new zombie();
        /// <summary>
        /// start, win and loss choose which phase Update runs and which screen Draw shows. Once win
        /// or loss is set, Update reads no more input.
        /// </summary>
        bool start = false;
        /// <summary>
        /// Edge latches: a button acts only on a frame when it is down and its latch is true. The
        /// latch is re-armed once the button is seen released, so holding a button acts once.
        /// </summary>
        bool MLReleased = true;
        bool MRReleased = true;
        int score = 0;
        /// <summary>
        /// Captured in Update and read again by Draw for the crosshair, so the crosshair shows
        /// where the last Update saw the cursor.
        /// </summary>
        MouseState MState;
        /// <summary>
        /// Centre of the start button; a click within 200 pixels of this point starts the game.
        /// </summary>
        Vector2 buttonpos = new Vector2(400, 210);
        /// <summary>
        /// Raised by one for each spawn or respawn and lowered by one for each kill.
        /// </summary>
        int numOfZombies = 0;
        bool win = false;
        bool loss = false;
        /// <summary>
        /// Takes the values 1, 2 or 3. It is raised by the score thresholds at the end of Update
        /// and is never lowered.
        /// </summary>
        int difficulty = 1;
        /// <summary>
        /// Rounds left in the magazine. Each left click after the start lowers it, even below zero,
        /// and a right click sets it back to 5.
        /// </summary>
        int bullets = 5;
        /// <summary>
        /// Total left clicks after the start, empty clicks included; the end screens show this
        /// count.
        /// </summary>
        int bulletCount = 0;
        public Game1()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            // base.Initialize runs first, which in MonoGame calls LoadContent, so the content is
            // loaded before any zombie is placed.
            base.Initialize();

            Random z = new Random();

            // Each zombie starts at the right edge, x=800, at a random height from 50 to 349,
            // because Random.Next excludes its upper bound.
            zombie1.zombiePos.X = 800;
            zombie1.zombiePos.Y = z.Next(50, 350);
            numOfZombies++;
            zombie2.zombiePos.X = 800;
            zombie2.zombiePos.Y = z.Next(50, 350);
            numOfZombies++;
            zombie3.zombiePos.X = 800;
            zombie3.zombiePos.Y = z.Next(50, 350);
            numOfZombies++;
            // Zombies 4 and 5 are placed now but stay at x=800 until the difficulty lets them
            // move.
            zombie4.zombiePos.X = 800;
            zombie4.zombiePos.Y = z.Next(50, 350);
            numOfZombies++;
            zombie5.zombiePos.X = 800;
            zombie5.zombiePos.Y = z.Next(50, 350);
            // After these five increments numOfZombies is 5.
            numOfZombies++;
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);

            gameFont = Content.Load<SpriteFont>("galleryFont");
            zombieWalk1Sprite = Content.Load<Texture2D>("idle zombie (2)");
            zombieWalk2Sprite = Content.Load<Texture2D>("zombie walk (2)");
            crossHairSprite = Content.Load<Texture2D>("crosshair (2)");
            BackRound = Content.Load<Texture2D>("background for zombie game");
            startButtonSprite = Content.Load<Texture2D>("start");
            BulletSprite = Content.Load<Texture2D>("betterbullet");
            gunshot = Content.Load<SoundEffect>("gunshot");
            emptyGunshot = Content.Load<SoundEffect>("emptyGunshot");
            zombieDeath = Content.Load<SoundEffect>("zombie die");
            reload = Content.Load<SoundEffect>("reload");
            victory = Content.Load<SoundEffect>("victory");
            lossEffect = Content.Load<SoundEffect>("loss");
        }

        protected override void Update(GameTime gameTime)
        {
            // This check sits outside the phase tests, so Escape or the Back button still quits on
            // the start and end screens.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();

            // Order within a frame: handle the start click, then reload, firing, respawn,
            // movement, the loss test and finally the score thresholds.
            if (!win && !loss)
            {
                MState = Mouse.GetState();
                if (start == false)
                {
                    if (MState.LeftButton == ButtonState.Pressed && MLReleased == true)
                    {
                        // The test is a circle of radius 200 around buttonpos, measured from the
                        // cursor.
                        float buttonDistance = Vector2.Distance(buttonpos, MState.Position.ToVector2());
                        if (buttonDistance < 200)
                        {
                            start = true;
                            // The system cursor is hidden because Draw shows the crosshair in its
                            // place from now on.
                            IsMouseVisible = false;
                        }
                        // Clearing the latch also matters on the starting click. The start branch
                        // below runs in this same frame with the button still down, and the false
                        // latch keeps that click from firing a shot.
                        MLReleased = false;
                    }
                    if (MState.LeftButton == ButtonState.Released)
                    {
                        MLReleased = true;
                    }
                }
                if (start == true)
                {
                    // Reload happens on the press edge of the right button. The sound plays and
                    // the magazine is refilled even when it is already full.
                    if (MState.RightButton == ButtonState.Pressed && MRReleased == true)
                    {
                        reload.Play();
                        bullets = 5;
                        MRReleased = false;

                     }
                    if (MState.RightButton == ButtonState.Released)
                    {
                        MRReleased = true;
                    }

                    if (MState.LeftButton == ButtonState.Pressed && MLReleased == true)
                    {
                        // Tested before the decrement, so the empty sound plays on every click
                        // made with no round left, the first one included.
                        if (bullets <= 0)
                        {
                            emptyGunshot.Play();
                        }
                        // The click is counted and a round spent even when the magazine is empty,
                        // so bullets can go negative: from 0 a click leaves -1, and the next click
                        // leaves -2.
                        bulletCount++;
                        bullets--;

                        // Each hit test is a circle of radius zombieRadius around a zombie's
                        // position, measured from the cursor.
                        float zombie1Distance = Vector2.Distance(zombie1.zombiePos, MState.Position.ToVector2());
                        float zombie2Distance = Vector2.Distance(zombie2.zombiePos, MState.Position.ToVector2());
                        float zombie3Distance = Vector2.Distance(zombie3.zombiePos, MState.Position.ToVector2());
                        float zombie4Distance = Vector2.Distance(zombie4.zombiePos, MState.Position.ToVector2());
                        float zombie5Distance = Vector2.Distance(zombie5.zombiePos, MState.Position.ToVector2());

                        // bullets has already been lowered here, so a shot fires only when a round
                        // was left before the click. For example, 1 becomes 0 and still fires,
                        // while 0 becomes -1 and does not.
                        if (bullets >= 0)
                        {
                            gunshot.Play();

                            // Zombies 1 to 3 form an else-if chain, so at most one of them dies
                            // per click. Zombies 4 and 5 are tested separately and can die on the
                            // same click, so score can rise by up to 3.
                            if (zombie1Distance < zombieRadius)
                            {
                                zombieDeath.Play();
                                score++;
                                numOfZombies--;
                                // KillState marks the zombie for respawn further down in this same
                                // Update call.
                                zombie1.KillState = true;
                            }
                            else if (zombie2Distance < zombieRadius)
                            {
                                zombieDeath.Play();
                                score++;
                                numOfZombies--;
                                zombie2.KillState = true;
                            }
                            else if (zombie3Distance < zombieRadius)
                            {
                                zombieDeath.Play();
                                score++;
                                numOfZombies--;
                                zombie3.KillState = true;
                            }
                            if (zombie4Distance < zombieRadius)
                            {
                                zombieDeath.Play();
                                score++;
                                numOfZombies--;
                                zombie4.KillState = true;
                            }
                            if (zombie5Distance < zombieRadius)
                            {
                                zombieDeath.Play();
                                score++;
                                numOfZombies--;
                                zombie5.KillState = true;
                            }
                        }
                        MLReleased = false;
                    }
                    if (MState.LeftButton == ButtonState.Released)
                    {
                        MLReleased = true;
                    }

                    // Respawn: each killed zombie that the current difficulty covers goes back to
                    // x=800 at a new random height and has its flag cleared. It therefore
                    // reappears in the same frame it was shot.
                    if (numOfZombies <= 5)
                    {
                        Random z = new Random();
                        // The three difficulty blocks differ only in how many zombies they cover:
                        // 1 to 3, 1 to 4, or 1 to 5.
                        if (difficulty == 1)
                        {
                            if (zombie1.KillState == true)
                            {
                                zombie1.zombiePos.X = 800;
                                zombie1.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie1.KillState = false;
                            }
                            if (zombie2.KillState == true)
                            {
                                zombie2.zombiePos.X = 800;
                                zombie2.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie2.KillState = false;
                            }
                            if (zombie3.KillState == true)
                            {
                                zombie3.zombiePos.X = 800;
                                zombie3.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie3.KillState = false;
                            }
                        }
                        
                        if(difficulty == 2)
                        {
                            if (zombie1.KillState == true)
                            {
                                zombie1.zombiePos.X = 800;
                                zombie1.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie1.KillState = false;
                            }
                            if (zombie2.KillState == true)
                            {
                                zombie2.zombiePos.X = 800;
                                zombie2.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie2.KillState = false;
                            }
                            if (zombie3.KillState == true)
                            {
                                zombie3.zombiePos.X = 800;
                                zombie3.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie3.KillState = false;
                            }
                            if(zombie4.KillState == true)
                            {
                                zombie4.zombiePos.X = 800;
                                zombie4.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie4.KillState = false;
                            }
                        }

                        if(difficulty == 3)
                        {
                            if (zombie1.KillState == true)
                            {
                                zombie1.zombiePos.X = 800;
                                zombie1.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie1.KillState = false;
                            }
                            if (zombie2.KillState == true)
                            {
                                zombie2.zombiePos.X = 800;
                                zombie2.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie2.KillState = false;
                            }
                            if (zombie3.KillState == true)
                            {
                                zombie3.zombiePos.X = 800;
                                zombie3.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie3.KillState = false;
                            }
                            if (zombie4.KillState == true)
                            {
                                zombie4.zombiePos.X = 800;
                                zombie4.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie4.KillState = false;
                            }
                            if(zombie5.KillState == true)
                            {
                                zombie5.zombiePos.X = 800;
                                zombie5.zombiePos.Y = z.Next(50, 350);
                                numOfZombies++;
                                zombie5.KillState = false;
                            }
                        }
                    }


                    // Speed is counted per Update call. A zombie starting at x=800 reaches 0 after
                    // 800 updates at difficulty 1, after 400 at difficulty 2, and after 267 at
                    // difficulty 3.
                    if (difficulty == 1)
                    {
                        zombie1.zombiePos.X -= 1;
                        zombie2.zombiePos.X -= 1;
                        zombie3.zombiePos.X -= 1;
                    }
                    if (difficulty == 2)
                    {
                        zombie1.zombiePos.X -= 2;
                        zombie2.zombiePos.X -= 2;
                        zombie3.zombiePos.X -= 2;
                        zombie4.zombiePos.X -= 2;


                    }
                    if (difficulty == 3)
                    {
                        zombie1.zombiePos.X -= 3;
                        zombie2.zombiePos.X -= 3;
                        zombie3.zombiePos.X -= 3;
                        zombie4.zombiePos.X -= 3;
                        zombie5.zombiePos.X -= 3;

                    }

                    // Any zombie at or past the left edge ends the game. Each such zombie found in
                    // the same frame plays the loss sound once, and from the next frame on Update
                    // skips all of this.
                    if (zombie1.zombiePos.X <= 0)
                    {
                        lossEffect.Play();
                        loss = true;

                    }
                    if (zombie2.zombiePos.X <= 0)
                    {
                        lossEffect.Play();
                        loss = true;
                    }
                    if (zombie3.zombiePos.X <= 0)
                    {
                        lossEffect.Play();
                        loss = true;
                    }
                    if (zombie4.zombiePos.X <= 0)
                    {
                        lossEffect.Play();
                        loss = true;
                    }
                    if (zombie5.zombiePos.X <= 0)
                    {
                        lossEffect.Play();
                        loss = true;
                    }

                    // Score rises by up to 3 per click, so each step takes effect once the score
                    // has reached it, whether it landed on the number or stepped over it.
                    if (score >= 100)
                    {
                        // Setting win stops Update from the next frame on, so the victory sound
                        // plays only once.
                        win = true;
                        victory.Play();
                    }
                    // The 50 test comes after the 20 test, so a score of 50 or more ends at
                    // difficulty 3. For example, a score of 55 first sets 2 and then sets 3.
                    if(score >= 20)
                    {
                        difficulty = 2;
                    }
                    if(score >= 50)
                    {
                        difficulty = 3;
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Picks one of three screens from the flags that Update sets: the start screen, the play
        /// field with its display, or an end screen.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // On a loss this block still draws the play field, but the loss block below then
            // clears the screen to black and draws over it.
            if (!win)
            {
                GraphicsDevice.Clear(Color.CornflowerBlue);

                if (start == false)
                {
                    _spriteBatch.Begin();
                    _spriteBatch.Draw(BackRound, new Vector2(0, 0), Color.White);
                    // The sprite is drawn 100 pixels left and 60 pixels up from buttonpos, so
                    // buttonpos falls inside the sprite rather than at its top-left corner.
                    _spriteBatch.Draw(startButtonSprite, new Vector2(buttonpos.X - 100, buttonpos.Y - 60), Color.White);
                    _spriteBatch.End();
                }


                if (start == true)
                {
                    _spriteBatch.Begin();
                    _spriteBatch.Draw(BackRound, new Vector2(0, 0), Color.White);
                    // Each sprite is placed zombieRadius up and to the left of the zombie's
                    // position, which is the point the hit test measures from.
                    _spriteBatch.Draw(zombieWalk1Sprite, new Vector2(zombie1.zombiePos.X - zombieRadius, zombie1.zombiePos.Y - zombieRadius), Color.White);
                    _spriteBatch.Draw(zombieWalk1Sprite, new Vector2(zombie2.zombiePos.X - zombieRadius, zombie2.zombiePos.Y - zombieRadius), Color.White);
                    _spriteBatch.Draw(zombieWalk1Sprite, new Vector2(zombie3.zombiePos.X - zombieRadius, zombie3.zombiePos.Y - zombieRadius), Color.White);

                    // Zombie 4 is drawn at difficulty 2 and 3, and zombie 5 only at difficulty 3,
                    // matching which zombies move.
                    if(difficulty == 2)
                    {
                        _spriteBatch.Draw(zombieWalk1Sprite, new Vector2(zombie4.zombiePos.X - zombieRadius, zombie4.zombiePos.Y - zombieRadius), Color.White);
                    }
                    if(difficulty == 3)
                    {
                        _spriteBatch.Draw(zombieWalk1Sprite, new Vector2(zombie4.zombiePos.X - zombieRadius, zombie4.zombiePos.Y - zombieRadius), Color.White);
                        _spriteBatch.Draw(zombieWalk1Sprite, new Vector2(zombie5.zombiePos.X - zombieRadius, zombie5.zombiePos.Y - zombieRadius), Color.White);
                    }

                    // One icon is drawn per remaining round, starting at x=700 and moving left in
                    // 50-pixel steps. With 3 rounds the icons sit at 700, 650 and 600; at 0 or
                    // below none is drawn.
                    if (bullets == 5)
                    {
                        _spriteBatch.Draw(BulletSprite, new Vector2(700, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(650, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(600, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(550, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(500, 420), Color.White);
                    }
                    if (bullets == 4)
                    {
                        _spriteBatch.Draw(BulletSprite, new Vector2(700, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(650, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(600, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(550, 420), Color.White);
                    }
                    if (bullets == 3)
                    {
                        _spriteBatch.Draw(BulletSprite, new Vector2(700, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(650, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(600, 420), Color.White);
                    }
                    if (bullets == 2)
                    {
                        _spriteBatch.Draw(BulletSprite, new Vector2(700, 420), Color.White);
                        _spriteBatch.Draw(BulletSprite, new Vector2(650, 420), Color.White);
                    }
                    if (bullets == 1)
                    {
                        _spriteBatch.Draw(BulletSprite, new Vector2(700, 420), Color.White);
                    }
                    _spriteBatch.DrawString(gameFont, "difficulty:" + difficulty.ToString(), new Vector2(50, 100), Color.Black); 
                    _spriteBatch.DrawString(gameFont, "score:" + score.ToString(), new Vector2(50, 50), Color.Black);
                    // Offsetting by crosshairRadius centres the crosshair on the cursor.
                    _spriteBatch.Draw(crossHairSprite, new Vector2(MState.X - crosshairRadius, MState.Y - crosshairRadius), Color.Gray);
                    _spriteBatch.End();
                }

            }
            // The win screen reports bulletCount, which counts every click including empty ones,
            // together with the final score.
            if (win)
            {
                GraphicsDevice.Clear(Color.Black);
                _spriteBatch.Begin();
                _spriteBatch.DrawString(gameFont, "you defended the zombie apocolpse congrats", new Vector2(10, 150), Color.White);
                _spriteBatch.DrawString(gameFont, "it took you " + bulletCount.ToString() + " bullets", new Vector2(10, 200), Color.White);
                _spriteBatch.DrawString(gameFont, "your end score: " + score.ToString(), new Vector2(10, 250), Color.White);
                _spriteBatch.End();
            }
            // This block comes last, so its Clear wipes out the play field that the first block
            // drew in this same frame.
            if (loss)
            {
                GraphicsDevice.Clear(Color.Black);
                _spriteBatch.Begin();
                _spriteBatch.DrawString(gameFont, "you failed to defend from the zombie apocolypse\n the zombies won", new Vector2(10, 150), Color.White);
                _spriteBatch.DrawString(gameFont, "you wasted " + bulletCount.ToString() + " bullets in your attempt", new Vector2(10, 250), Color.White);
                _spriteBatch.DrawString(gameFont, "your end score: " + score.ToString(), new Vector2(10, 300), Color.White);
                _spriteBatch.End();
            }
            base.Draw(gameTime);
        }
    }
}
