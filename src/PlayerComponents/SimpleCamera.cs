/*
 * Keeps a perspective camera drawn into a chosen half, quarter or all of a viewport, and eases it
 * toward a goal pose. Create must run first: it sets both current and desired position and target
 * to the same values, cuts the passed viewport for the chosen location, and builds the projection,
 * view matrix and frustum. Callers then change DesiredPosition and DesiredTarget, directly or
 * through the rotate methods, and call Update each frame. Update moves the current pose a fraction
 * of the way toward the goal, snaps each axis once it is close, and rebuilds the view matrix.
 * Reset and Translate move the current pose at once without touching the goal.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace HexChessBoard.PlayerComponents
{
    /// <summary>
    ///     Simple Camera Class
    /// </summary>
    public sealed class SimpleCamera
    {
        #region Inner Classes

        /// <summary>
        /// Chooses how Create cuts the passed viewport: Half values halve only the height, Left and
        /// Right values also halve the width, FullScreen uses it unchanged.
        /// </summary>
        public enum ViewportLocation
        {
            BottomHalf,
            BottomLeft,
            BottomRight,
            FullScreen,
            TopHalf,
            TopLeft,
            TopRight
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// ClampValue is the per-axis distance under which Update snaps to the goal; MinLerpValue
        /// is the lowest lerp fraction, so a frame reporting zero milliseconds still moves the
        /// camera.
        /// </summary>
        private const float ClampValue = 0.025f;
        private const float MinLerpValue = 0.002f;
        /// <summary>
        /// FullScreen uses this PI/4 field of view, while every split layout in Create uses PI/8
        /// instead; both use these near and far planes.
        /// </summary>
        private const float farPlaneDistance = 10000.0f;
        private const float fieldOfView = (float)Math.PI / 4;
        private const float nearPlaneDistance = 1.0f;
        private Matrix projectionMatrix;
        private Matrix viewMatrix;
        /// <summary>
        /// Set only through the ScreenSize setter, so Create assigns ScreenSize before each
        /// projection to make the ratio match the cut viewport.
        /// </summary>
        private float aspectRatio;
        private Vector2 screenSize;
        private BoundingFrustum viewFrustum;
        private Viewport customViewport;
        /// <summary>
        /// Scratch results for Update: the lerped vector and its per-axis distances to the goal.
        /// </summary>
        private Vector3 VectorAfterLerp;
        private float lerpValue;
        private float x = 0, y = 0, z = 0;

        #endregion

        #region Public Variables

        #region Properties

        public Matrix ProjectionMatrix
        {
            get { return projectionMatrix; }
        }

        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
        }

        public Vector2 ScreenSize
        {
            get { return screenSize; }
            set
            {
                screenSize = value;
                // Width over height, for example 1280 by 720 gives about 1.778.
                aspectRatio = screenSize.X / screenSize.Y;
            }
        }

        public BoundingFrustum ViewFrustum
        {
            get { return viewFrustum; }
        }

        public Viewport CustomViewport
        {
            get { return customViewport; }
        }

        /// <summary>
        /// Exact equality, so this stays true until Update's snapping has copied every axis of the
        /// goal into the current values.
        /// </summary>
        public bool IsMoving
        {
            get { return CameraPosition != DesiredPosition || CameraTarget != DesiredTarget; }
        }

        #endregion

        #region Camera Movement

        /// <summary>
        /// Public fields rather than properties, which lets Update pass them by ref to Vector3.Lerp
        /// and lets callers set the goal directly.
        /// </summary>
        public Vector3 CameraPosition;
        public Vector3 DesiredPosition;
        public Vector3 CameraTarget;
        public Vector3 DesiredTarget;

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        ///     Create Camera
        /// </summary>
        /// <param name="p_cameraPosition">The Cameras Position</param>
        /// <param name="p_cameraTarget">The Cameras LookAt Target</param>
        /// <param name="p_screenSize">Window Size</param>
        /// <param name="viewportLocation">The Custom Viewport Location</param>
        /// <param name="p_viewport">The Custom Viewport</param>
        public void Create(Vector3 p_cameraPosition, Vector3 p_cameraTarget, Vector2 p_screenSize, Viewport p_viewport, ViewportLocation viewportLocation)
        {
            //Set CameraPosition and Target
            CameraPosition = p_cameraPosition;
            CameraTarget = p_cameraTarget;

            //Set Desired Position and Target
            DesiredPosition = p_cameraPosition;
            // Goal equals current pose, so IsMoving is false right after Create.
            DesiredTarget = p_cameraTarget;

            //Set Window size
            ScreenSize = p_screenSize;

            //Create projection matrix
            switch (viewportLocation)
            {
                    case ViewportLocation.BottomHalf:
                    customViewport = p_viewport;
                    // Integer division, so an odd height such as 721 gives 360.
                    customViewport.Height = customViewport.Height / 2;
                    // For a 720-high viewport: Height 360 and Y 360, so this half starts on the row
                    // just below TopHalf.
                    customViewport.Y = customViewport.Height;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    // Projection is built after ScreenSize is reassigned, so aspectRatio already
                    // holds the halved viewport's ratio.
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView((float) (Math.PI / 8), aspectRatio, nearPlaneDistance,
                                                                           farPlaneDistance);
                    break;
                    case ViewportLocation.BottomLeft:
                    customViewport = p_viewport;
                    customViewport.Height = customViewport.Height / 2;
                    customViewport.Y = customViewport.Height;
                    customViewport.Width = customViewport.Width / 2;
                    // Left quarters start at X 0; BottomLeft also takes Y equal to the halved
                    // height.
                    customViewport.X = 0;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView((float) (Math.PI / 8), aspectRatio, nearPlaneDistance,
                                                                           farPlaneDistance);
                    break;
                    case ViewportLocation.BottomRight:
                    customViewport = p_viewport;
                    customViewport.Height = customViewport.Height / 2;
                    customViewport.Y = customViewport.Height;
                    customViewport.Width = customViewport.Width / 2;
                    // For a 1280-wide viewport: Width becomes 640 and X 640, so this quarter
                    // starts where the left one ends.
                    customViewport.X = customViewport.Width;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView((float) (Math.PI / 8), aspectRatio, nearPlaneDistance,
                                                                           farPlaneDistance);
                    break;
                    case ViewportLocation.FullScreen:
                    // The passed viewport is used as is, with the wider PI/4 field of view.
                    customViewport = p_viewport;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio,
                                                                           nearPlaneDistance, farPlaneDistance);
                    break;
                    case ViewportLocation.TopHalf:
                    // Keeps the passed X and Y, so the half starts at the viewport's own top.
                    customViewport = p_viewport;
                    customViewport.Height = customViewport.Height / 2;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView((float) (Math.PI / 8), aspectRatio, nearPlaneDistance,
                                                                           farPlaneDistance);
                    break;
                    case ViewportLocation.TopLeft:
                    customViewport = p_viewport;
                    customViewport.Height = customViewport.Height / 2;
                    customViewport.Width = customViewport.Width / 2;
                    customViewport.X = 0;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView((float) (Math.PI / 8), aspectRatio, nearPlaneDistance,
                                                                           farPlaneDistance);
                    break;
                    case ViewportLocation.TopRight:
                    customViewport = p_viewport;
                    customViewport.Height = customViewport.Height / 2;
                    customViewport.Width = customViewport.Width / 2;
                    customViewport.X = customViewport.Width;
                    ScreenSize = new Vector2(customViewport.Width, customViewport.Height);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView((float) (Math.PI / 8), aspectRatio, nearPlaneDistance,
                                                                           farPlaneDistance);
                    break;
            }


            //Create View Matrix
            viewMatrix = Matrix.CreateLookAt(CameraPosition, CameraTarget, Vector3.Up);

            //Create Camera View Frustum
            viewFrustum = new BoundingFrustum(viewMatrix * projectionMatrix);
        }

        /// <summary>
        ///     Reset Camera Position and Target. Set them instantly
        /// </summary>
        /// <param name="p_cameraPosition">The Cameras Position</param>
        /// <param name="p_cameraTarget">The Cameras Target</param>
        public void Reset(Vector3 p_cameraPosition, Vector3 p_cameraTarget)
        {
            // Only the current pose changes; if Desired differs, the next Update eases the camera
            // back toward it.
            CameraPosition = p_cameraPosition;
            CameraTarget = p_cameraTarget;
        }

        /// <summary>
        ///     RotateAround a LookAtTarget
        /// </summary>
        /// <param name="RotateAmount">The Rotation amount</param>
        public void RotatePositionAroundLookatY(float RotateAmount)
        {
            // Rotate Y
            Matrix rotation = Matrix.CreateRotationY(RotateAmount);

            // Moves the position into target-relative space, rotates about the world Y axis, then
            // moves it back, so the distance to the target is kept.
            CameraPosition -= CameraTarget;
            CameraPosition = Vector3.Transform(CameraPosition, rotation);
            CameraPosition += CameraTarget;
        }

        /// <summary>
        ///     RotateAround a LookAtTarget
        /// </summary>
        /// <param name="RotateAmount">The Rotation amount</param>
        public void RotateDesiredPositionAroundLookatY(float RotateAmount)
        {
            // Rotate Y
            Matrix rotation = Matrix.CreateRotationY(RotateAmount);

            // Same orbit applied to the goal; Update then eases the current position along a
            // straight lerp toward it, not along the arc.
            DesiredPosition -= DesiredTarget;
            DesiredPosition = Vector3.Transform(DesiredPosition, rotation);
            DesiredPosition += DesiredTarget;
        }

        /// <summary>
        ///     RotateAround a LookAtTarget
        /// </summary>
        /// <param name="RotateAmount">The Rotation amount</param>
        public void RotateDesiredPositionAroundLookatX(float RotateAmount)
        {
            // Rotates about the world X axis through the target, not about the camera's own right
            // axis.
            Matrix rotation = Matrix.CreateRotationX(RotateAmount);

            DesiredPosition -= DesiredTarget;
            DesiredPosition = Vector3.Transform(DesiredPosition, rotation);
            DesiredPosition += DesiredTarget;
        }

        /// <summary>
        ///     Translate Camera
        /// </summary>
        public void Translate(Vector3 TranslateAmount)
        {
            // Shifts current position and target together, leaving the goal unchanged, so Update
            // will pull the camera back unless the goal is moved as well.
            CameraPosition = CameraPosition + TranslateAmount;
            CameraTarget = CameraTarget + TranslateAmount;
        }

        /// <summary>
        ///     Update Camera
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // When not moving, only the view matrix is rebuilt and the frustum keeps its last
            // matrix.
            if (IsMoving)
            {
                // Fraction of the remaining gap covered this frame: a 16 ms frame gives about
                // 0.053. TimeSpan.Milliseconds is only the 0 to 999 millisecond component, so a
                // 1.2 second frame gives 200/300.
                lerpValue = (((float) gameTime.ElapsedGameTime.Milliseconds) / 300f);
                Vector3.Lerp(ref CameraPosition, ref DesiredPosition, Math.Max(lerpValue, MinLerpValue), out VectorAfterLerp);
                // Lerp alone only approaches the goal; each axis whose remaining distance is under
                // ClampValue is set to the goal exactly, which is what lets IsMoving turn false.
                x = Math.Abs(VectorAfterLerp.X - DesiredPosition.X);
                y = Math.Abs(VectorAfterLerp.Y - DesiredPosition.Y);
                z = Math.Abs(VectorAfterLerp.Z - DesiredPosition.Z);
                if (x < ClampValue)
                    CameraPosition.X = DesiredPosition.X;
                else
                    CameraPosition.X = VectorAfterLerp.X;

                if (y < ClampValue)
                    CameraPosition.Y = DesiredPosition.Y;
                else
                    CameraPosition.Y = VectorAfterLerp.Y;

                if (z < ClampValue)
                    CameraPosition.Z = DesiredPosition.Z;
                else
                    CameraPosition.Z = VectorAfterLerp.Z;

                // Same easing and per-axis snapping for the look-at target, using the same
                // fraction so position and target arrive together.
                Vector3.Lerp(ref CameraTarget, ref DesiredTarget, Math.Max(lerpValue, MinLerpValue), out VectorAfterLerp);
                x = Math.Abs(VectorAfterLerp.X - DesiredTarget.X);
                y = Math.Abs(VectorAfterLerp.Y - DesiredTarget.Y);
                z = Math.Abs(VectorAfterLerp.Z - DesiredTarget.Z);
                if (x < ClampValue)
                    CameraTarget.X = DesiredTarget.X;
                else
                    CameraTarget.X = VectorAfterLerp.X;

                if (y < ClampValue)
                    CameraTarget.Y = DesiredTarget.Y;
                else
                    CameraTarget.Y = VectorAfterLerp.Y;

                // Last axis of the target; after it both current values are final for this step.
                if (z < ClampValue)
                    CameraTarget.Z = DesiredTarget.Z;
                else
                    CameraTarget.Z = VectorAfterLerp.Z;
                // BoundingFrustum is a class, so setting Matrix through the getter updates the
                // stored frustum. It uses the view from this step's position and target.
                ViewFrustum.Matrix = Matrix.CreateLookAt(CameraPosition, CameraTarget, Vector3.Up) * projectionMatrix;
            }

            //Rebuild the view matrix
            viewMatrix = Matrix.CreateLookAt(CameraPosition, CameraTarget, Vector3.Up);
        }

        #endregion
    }
}
