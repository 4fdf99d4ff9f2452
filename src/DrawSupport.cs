using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace HexChessBoard
{
    /// <summary>
    /// Static helpers for drawing models with shared lighting settings.
    /// </summary>
    public static class DrawSupport
    {
        /// <summary>
        /// Used to adorn the model with an intricate lighting structure and include the basic effects of Monogame to enhance
        /// the appearance of the models on screen.
        /// </summary>
        /// <param name="model">The model we want to add the basic effect to.</param>
        /// <param name="worldTransform">The world transform of the model, also will create the effect.</param>
        /// <param name="absoluteBoneTransforms">Absolute bone transforms to calculate the world transform.</param>
        /// <param name="camera">The camera that is causing the effect (which point-of-view invokes this).</param>
        /// <param name="specularColor">The basic white highlight on the edges.</param>
        public static void DrawModel(Model model, Matrix worldTransform, Matrix[] absoluteBoneTransforms, PlayerComponents.SimpleCamera camera, Vector3 specularColor)
        {
            // Every mesh's effects are reconfigured on each call, so no lighting state has to
            // persist between frames.
            foreach (ModelMesh mesh in model.Meshes)
            {
                // The cast below throws InvalidCastException if any mesh uses an effect other than
                // BasicEffect.
                foreach (Effect currentEffect in mesh.Effects)
                {
                    //Recast the Effect to a BasicEffect so we can access more information of the Draw effect.
                    BasicEffect effect = (BasicEffect)currentEffect;
                    //enabling lighting on the models
                    effect.EnableDefaultLighting();
                    // EnableDefaultLighting resets the three directional lights, so it must run
                    // before the light-0 override below.
                    effect.PreferPerPixelLighting = true;
                    //set effect color, lighting, matrices etc.
                    effect.SpecularColor = specularColor;
                    // This replaces only light 0's direction; the other default lights keep their
                    // values.
                    effect.DirectionalLight0.Direction = new Vector3(-1, -0.5f, -1);
                    effect.View = camera.ViewMatrix;
                    effect.Projection = camera.ProjectionMatrix;
                    // XNA multiplies row vectors, so the mesh's bone transform is applied first
                    // and worldTransform second. Reversing the order would place meshes wrongly.
                    effect.World = absoluteBoneTransforms[mesh.ParentBone.Index] * worldTransform;
                }
                //Draw the mesh, will use the effects set above.
                mesh.Draw();
            }
        }
    }
}
