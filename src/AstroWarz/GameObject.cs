/*
 * Holds the state of one 3D game entity as public fields: model, position, rotation, scale and
 * velocity, plus health, timers and jump settings, with no behavior of its own.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroWarz
{
    class GameObject
    {
        public Vector3 Position = Vector3.Zero;
        public Vector3 Rotation = Vector3.Zero;
        public float Scale = 1f;
        public Model Model;
        public Vector3 Velocity = Vector3.Zero;
        /// <summary>
        /// Defaults to false, so a newly created object is not alive until code sets this field.
        /// </summary>
        public bool Alive;
        public int Type;
        public bool CanJump = true;
        public float Speed = 1f;
        public int Health = 100;
        public int Timer = 13000;
        public int ReSpawnTimer = 180;
        public float JumpSpeed = 3f;
    }
}
