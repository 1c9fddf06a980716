/*
 * Simulates and renders a pool of point-sprite particles for firing effects on a Direct3D device.
 * AddFiringEffect spawns particles with a jittered unit velocity. Update moves and fades them each
 * frame and recycles expired ones into a free list. Draw streams every live particle as a short
 * trail of colored points through a dynamic vertex buffer used as a ring. That buffer lives in the
 * default pool, so the device events drop it on device loss and rebuild it on reset, while the
 * managed texture is kept.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Collections;


namespace LandOfArcania
{
    public class SpecialEffects : IDisposable
    {
        static readonly ColorValue WhiteSmoke;
        static readonly ColorValue Black;

        /// <summary>
        /// Caps the number of live particles in AddFiringEffect and is also the ring length, in
        /// vertices, at which Draw's write position wraps.
        /// </summary>
        const int MaximumParticles = 1024;
        static readonly int VertexBufferSize;
        static readonly int FlushSize;
        static readonly int FlushLockSize;

        Texture particleTexture = null;
        VertexBuffer vertexBuffer = null;
        Device device = null;

        /// <summary>
        /// Running total of elapsed time from Update; each new particle is stamped with it as its
        /// creation time.
        /// </summary>
        float time = 0;
        /// <summary>
        /// Starting at the maximum means the first Draw advances past the end, wraps to 0 and locks
        /// with Discard.
        /// </summary>
        int baseParticle = MaximumParticles;
        /// <summary>
        /// Count of live particles, raised in AddFiringEffect and lowered in Update together with
        /// the list, so it tracks particlesList.Count.
        /// </summary>
        int particles = 0;

        ArrayList particlesList = new ArrayList();
        /// <summary>
        /// Expired particles are parked here by Update and reused first by AddFiringEffect.
        /// </summary>
        ArrayList freeParticles = new ArrayList();

        Random rand = new Random();

        public SpecialEffects(Device device)
        {
            // The color key turns pure green texels transparent; the managed pool lets the texture
            // survive device resets.
            particleTexture = TextureLoader.FromFile(device, @"Bitmaps/particle.bmp", 0, 0, 0, 0, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.FromArgb(0, 255, 0).ToArgb());
            device.DeviceLost += new EventHandler(OnDeviceLost);
            device.DeviceReset += new EventHandler(OnDeviceReset);
            this.device = device;

            // Builds the first vertex buffer directly, passing the device as sender because
            // OnDeviceReset reads it from there.
            OnDeviceReset(device, EventArgs.Empty);

} 

        public void Update(float elapsedTime)
        {
            time += elapsedTime;

            // Walks backwards so RemoveAt does not shift an unvisited particle into the current
            // index.
            for (int i = particlesList.Count - 1; i >= 0; i--)
            {
                Particle particle = (Particle)particlesList[i];

                // Fade drops by 0.25 per unit of time, so a particle spawned at 0.6 lasts 0.6 /
                // 0.25 = 2.4 units; velocityVector is not changed here, so Draw's trail keeps the
                // spawn direction.
                particle.fadeProgression = particle.fadeProgression - elapsedTime * 0.25f;
                // Moves 0.2 of the unit velocity per unit of elapsed time.
                particle.positionVector = particle.positionVector + particle.initialVelocity * (elapsedTime * 0.2f);


                // Clamping makes every particle at or below zero take the recycle branch.
                if (particle.fadeProgression < 0)
                {
                    particle.fadeProgression = 0;
                }

                if (particle.fadeProgression <= 0)
                {
                    freeParticles.Add(particle);
                    particlesList.RemoveAt(i);

                    particles--;
                }
                else
                {
                    particlesList[i] = particle;
                }
            }

        }//end public void Update(float elapsedTime)

        public void Draw(Device engine)
        {
            // Additive One/One blending with depth writes off lets overlapping points brighten
            // each other; colors fading toward black add nothing.
            engine.RenderState.ZBufferWriteEnable = false;
             engine.RenderState.AlphaBlendEnable = true;
             engine.RenderState.SourceBlend = Blend.One;
            engine.RenderState.DestinationBlend = Blend.One;
            engine.RenderState.Lighting = false;
            engine.SetTransform(TransformType.World, Matrix.Identity);

            // With scale factors A=0, B=1, C=1, sprite size starts from 5 and shrinks with
            // distance from the camera.
            engine.RenderState.PointSpriteEnable = true;
             engine.RenderState.PointScaleEnable = true;
             engine.RenderState.PointSize = 5.0f;
             engine.RenderState.PointScaleA = 0;
               engine.RenderState.PointScaleB = 1;
            engine.RenderState.PointScaleC = 1;

            engine.SetTexture(0, particleTexture);

            engine.SetStreamSource(0, vertexBuffer, 0, CustomVertex.PositionColored.StrideSize);

            engine.VertexFormat = CustomVertex.PositionColored.Format;

            int flushed = 0;
            // Moves the ring write position one batch ahead of the last frame's; reaching the end
            // wraps to 0.
            baseParticle += FlushSize;

            if (baseParticle >= MaximumParticles)
            {
                baseParticle = 0;
            }

            // The byte offset is the vertex index times the stride; Discard at index 0 returns a
            // fresh buffer while the GPU may still read the old one, and NoOverwrite elsewhere
            // promises not to touch vertices already queued.
            GraphicsStream vertices = vertexBuffer.Lock(baseParticle * CustomVertex.PositionColored.StrideSize, FlushLockSize, baseParticle != 0 ? LockFlags.NoOverwrite : LockFlags.Discard);

            foreach (Particle particle in particlesList)
            {
                Vector3 center = particle.positionVector;
                Vector3 velocity = particle.velocityVector;

                float speedSq = velocity.LengthSq();
                uint vCount;


                // The thresholds are squared speeds of 1, 2, 3, 3.5, 4 and 4.5, so a speed of 2.5
                // (squared 6.25) gives 4 points; unit velocities from AddFiringEffect sit near the
                // 2/3 boundary.
                if (speedSq < 1.0f)
                {
                    vCount = 2;
                }
                else if (speedSq < 4.0f)
                {
                    vCount = 3;
                }
                else if (speedSq < 9.0f)
                {
                    vCount = 4;
                }
                else if (speedSq < 12.25f)
                {
                    vCount = 5;
                }
                else if (speedSq < 16.0f)
                {
                    vCount = 6;
                }
                else if (speedSq < 20.25f)
                {
                    vCount = 7;
                }
                else
                {
                    vCount = 8;
                }

                // Each step goes back against the velocity by 0.01/vCount of it, so with 4 points
                // the trail ends 0.0075 of the velocity behind the center.
                velocity = velocity * (-0.01f / (float)vCount);

                // At fadeProgression 1 the color is diffuseColor and at 0 it is fadeColor, so the
                // particle darkens as it fades.
                ColorValue combinedColor = ColorOperator.Lerp(particle.fadeColor, particle.diffuseColor, particle.fadeProgression);

                for (int v = 0; v < vCount; ++v)
                {
                    // Writes the position and then the packed ARGB color, matching the
                    // PositionColored layout set on the stream.
                    vertices.Write(center);
                    vertices.Write(combinedColor.ToArgb());

                    // A full batch is unlocked and drawn, and the next is locked further along the
                    // ring under the same Discard/NoOverwrite rule.
                    if (++flushed == FlushSize)
                    {
                        vertexBuffer.Unlock();
                     engine.DrawPrimitives(PrimitiveType.PointList, baseParticle, flushed);

                        baseParticle += FlushSize;

                        if (baseParticle >= MaximumParticles)
                        {
                            baseParticle = 0;
                        }

                        vertices = vertexBuffer.Lock(baseParticle * CustomVertex.PositionColored.StrideSize, FlushLockSize, baseParticle != 0 ? LockFlags.NoOverwrite : LockFlags.Discard);

                        flushed = 0;
                    }

                    center += velocity;

                } //end of for loop


            } //end of foreach

            // Closes the last lock even when it holds no vertices, then draws any partial batch.
            vertexBuffer.Unlock();

            if (flushed > 0)
            {
                InitializeGame.Log("drawing particles: " + flushed);

                engine.DrawPrimitives(PrimitiveType.PointList, baseParticle, flushed);
            }

            // Sets the changed states to fixed values rather than restoring whatever they were
            // before Draw.
            engine.RenderState.PointSpriteEnable = false;
             engine.RenderState.PointScaleEnable = false;
            engine.RenderState.Lighting = true;
            engine.RenderState.ZBufferWriteEnable = true;
             engine.RenderState.AlphaBlendEnable = false;

        }//end public void Draw(Device engine)

        public void AddFiringEffect(int numberParticlesAdding, Vector3 currentPosition, Vector3 vel)
        {
            // The target is the current count plus the request, and the loop also stops at
            // MaximumParticles, so asking for 10 with 1020 live adds only 4.
            int addto = particles + numberParticlesAdding;


            while ((particles < MaximumParticles) && (particles < addto))
            {
                Particle newParticle;

                if (freeParticles.Count > 0)
                {
                    // Reuses the oldest recycled particle before allocating a new one.
                    newParticle = (Particle)freeParticles[0];
                    freeParticles.RemoveAt(0);
                }
                else
                {
                    newParticle = new Particle();
                }

                newParticle.initialPosition = currentPosition;
                newParticle.initialVelocity = Vector3.Normalize(vel);
                // Each axis gets an offset of up to 0.1 with a random sign, and renormalizing
                // afterwards changes the direction but keeps unit length.
                newParticle.initialVelocity.X += (float)rand.NextDouble() > 0.5f ? (float)rand.NextDouble() * 0.1f : (float)rand.NextDouble() * 0.1f * -1.0f;
                newParticle.initialVelocity.Y += (float)rand.NextDouble() > 0.5f ? (float)rand.NextDouble() * 0.1f : (float)rand.NextDouble() * 0.1f * -1.0f;
                newParticle.initialVelocity.Z += (float)rand.NextDouble() > 0.5f ? (float)rand.NextDouble() * 0.1f : (float)rand.NextDouble() * 0.1f * -1.0f;
                newParticle.initialVelocity.Normalize();


                newParticle.positionVector = newParticle.initialPosition;
                newParticle.velocityVector = newParticle.initialVelocity;
                newParticle.diffuseColor = WhiteSmoke;

                newParticle.fadeColor = Black;

                // A random start in [0, 1) sets the lifetime, up to 4 time units at Update's fade
                // rate, and the starting blend between WhiteSmoke and Black.
                newParticle.fadeProgression = (float)rand.NextDouble();
                newParticle.creationTime = time;

                particlesList.Add(newParticle);

                particles++;

            }
        }//end public void AddFiringEffect(int numberParticlesAdding, Vector3 currentPosition, Vector3 vel)

        public void Dispose()
        {
            // Releases the vertex buffer through the device-loss path before freeing the texture
            // and detaching the handlers.
            OnDeviceLost(null, EventArgs.Empty);
            particleTexture.Dispose();
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method.
            device.DeviceLost -= new EventHandler(OnDeviceLost);
            device.DeviceReset -= new EventHandler(OnDeviceReset);
        }

        void OnDeviceLost(object sender, EventArgs e)
        {
            // The null check lets this run twice, as after a device loss followed by Dispose.
            if (vertexBuffer != null)
            {
                vertexBuffer.Dispose();
            }

            vertexBuffer = null;
        }

        void OnDeviceReset(object sender, EventArgs e)
        {
            Device engine = sender as Device;
            // A dynamic write-only buffer in the default pool must be released on loss and created
            // again here after every reset.
            vertexBuffer = new VertexBuffer(engine, VertexBufferSize, Usage.WriteOnly | Usage.Dynamic | Usage.Points, CustomVertex.PositionColored.Format, Pool.Default);
        }
    }//end public class SpecialEffects : IDisposable
}//end namespace LandOfArcania
