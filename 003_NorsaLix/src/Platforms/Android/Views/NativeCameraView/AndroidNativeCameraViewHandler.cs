/*
 * Shows the back camera's preview in a MAUI TextureView on Android through Camera2, and also sends
 * every captured frame to an ImageAnalyser through an ImageReader. When the handler connects,
 * InitCameras finds the first back-facing camera, picks a resolution and an fps range once, and
 * subscribes StartCamera to the view's OnCameraStart event. Opening the device is asynchronous:
 * CameraStateCallback.OnOpened stores the device and calls StartPreview, which builds two output
 * surfaces and asks for a session, and PreviewCaptureStateCallback.OnConfigured then starts the
 * repeating request. The initiated and running flags, shared with those callbacks, decide what
 * StartCamera, StopCamera and Dispose do. AndroidTaskHelper turns an Android Gms task into an
 * awaitable .NET task, and CameraInfo holds what was found for the back camera.
 */
using Android.Content;
using Android.Graphics;
using Android.Hardware.Camera2;
using Android.Hardware.Camera2.Params;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Lang;
using Java.Util.Concurrent;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using NorsaLix.Views.Custom.NativeCameraView;
using Exception = Java.Lang.Exception;
using Range = Android.Util.Range;
using Size = Android.Util.Size;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView;
internal class AndroidNativeCameraViewHandler : ViewHandler<INativeCameraView, TextureView>
{
    //Constant params

    private const int PREVIEW_TARGET_HEIGHT = 720;

    private const int PREVIEW_TARGET_WIDTH = 1280;

    /// <summary>
    /// The 640x480 fallback is taken as is when the target size is not listed.
    /// </summary>
    private const int PREVIEW_DEFAULT_HEIGHT = 480;
    
    private const int PREVIEW_DEFAULT_WIDTH = 640;

    //Params
    private INativeCameraView cameraView;
    /// <summary>
    /// Set once by InitCameras; StartCamera reads its DeviceId on every start.
    /// </summary>
    private CameraInfo cameraInfo;
    private Size videoResolution;
    private Range fpsRange;

    /// <summary>
    /// Becomes true only after InitCameras has finished without error; StartCamera and StopCamera
    /// do nothing while it is false.
    /// </summary>
    private bool initiated;
    /// <summary>
    /// StartCamera sets it to true and StopCamera clears it at its very end; OnOpened reads it to
    /// decide whether to keep a newly opened device.
    /// </summary>
    private bool running;

    //Android Camera2 API
    private TextureView textureView;
    private CameraManager cameraManager;
    private CameraDevice cameraDevice;
    private CameraStateCallback stateListener;
    private PreviewCaptureStateCallback sessionCallback;
    private CameraCaptureSession previewSession;
    /// <summary>
    /// A single thread runs both the device callbacks and the session callbacks, so OnOpened,
    /// StartPreview and OnConfigured run one after another on it.
    /// </summary>
    private IExecutorService executorService;
    private CaptureRequest.Builder previewBuilder;
    private Surface previewSurface;

    //Image Reader
    private const int IMAGE_READER_BUFFER_COUNTS = 30;
    private ImageReader imageReader;
    /// <summary>
    /// Frame callbacks run on this thread rather than on the executor; StopCamera quits it and
    /// joins it.
    /// </summary>
    private HandlerThread backgroundThread;
    private Handler backgroundHandler;
    private ImageAnalyser frameListener;

    /// <summary>
    /// Both mappers hold only the base view mappings, so no camera-specific property or command is
    /// mapped.
    /// </summary>
    public AndroidNativeCameraViewHandler() : base(CameraViewMapper, CameraCommandMapper)
    {

    }


    protected override void ConnectHandler(TextureView nativeView)
    {
        base.ConnectHandler(nativeView);

        // cameraView has already been set by CreatePlatformView, which InitCameras needs to be
        // non-null.
        this.InitCameras();
    }

    protected override void DisconnectHandler(TextureView platformView)
    {
        // The camera is stopped and the executor shut down before the base handler detaches the
        // view.
        this.Dispose();

        base.DisconnectHandler(platformView);
    }

    protected override TextureView CreatePlatformView()
    {
        this.cameraView = this.VirtualView;
        this.textureView = new TextureView(this.Context);
        // One state callback is created here and reused for every OpenCamera call.
        this.stateListener = new CameraStateCallback(this);
        return textureView;
    }

    private void InitCameras()
    {
        // Without this guard, a second connect would subscribe StartCamera again, and it would run
        // twice for each event.
        if (this.initiated || this.cameraView is null)
        {
            return;
        }

        try
        {
            LogDebug("Searching for device cameras...");

            this.cameraManager = (CameraManager)this.Context.GetSystemService(Context.CameraService);

            this.cameraInfo = this.GetBackCamera();

            if (this.cameraInfo is null)
            {
                // The exception is caught below, so a device with no back camera only logs, and
                // initiated stays false.
                throw new UnsupportedOperationException("Could not find back camera");
            }

            this.fpsRange = this.ChooseFPSRange(cameraInfo.AvailableFPSRanges);
            this.videoResolution = ChooseVideoResolution(cameraInfo.AvailableResolutions);
            executorService = Executors.NewSingleThreadExecutor();

            this.initiated = true;
            // The subscription comes last, so a start event cannot arrive before the range,
            // resolution and executor are set.
            this.cameraView.OnCameraStart += () => this.StartCamera();
        }
        catch (Exception ex)
        {
            // The Exception alias is Java.Lang.Exception, so Java errors land here and .NET errors
            // land in the next handler.
            LogDebug("Java error while searching for cameras: " + ex.Message + "\n\n" + ex.StackTrace);
        }
        catch (System.Exception ex)
        {
            LogDebug("Error while searching for cameras: " + ex.Message + "\n\n" + ex.StackTrace);
        }
    }

    private CameraInfo GetBackCamera()
    {
        // Returns the first back-facing camera in list order, or null if there is none.
        foreach (var cameraId in this.cameraManager.GetCameraIdList())
        {
            var characteristics = this.cameraManager.GetCameraCharacteristics(cameraId);
            // The lens facing value comes back as a boxed Java number, so it is unboxed before it
            // is compared with the enum.
            if ((characteristics.Get(CameraCharacteristics.LensFacing) as Java.Lang.Number).IntValue() is
                (int)LensFacing.Back)
            {
                //find available video resolutions and fps ranges
                var availableFPSRange = ((Java.Lang.Object[])characteristics
                    .Get(CameraCharacteristics.ControlAeAvailableTargetFpsRanges)!)
                    .Cast<Range>();
                // Only sizes that the camera supports for ImageReader outputs are listed; each one
                // is copied into a new Size.
                var availableResolutions = ((StreamConfigurationMap)characteristics.Get(CameraCharacteristics
                        .ScalerStreamConfigurationMap)!)
                    .GetOutputSizes(Java.Lang.Class.FromType(typeof(ImageReader)))!
                    .Select(size => new Size(size.Width, size.Height));

                var info = new CameraInfo
                {
                    DeviceId = cameraId,
                    AvailableFPSRanges = availableFPSRange,
                    AvailableResolutions = availableResolutions,

                };

                LogDebug($"Found back camera: {info}");
                return info;
            }
        }

        return null;
    }
    
    private void StartPreview()
    {
        // Polls every 100 ms until the TextureView has its surface; called from OnOpened, this
        // blocks the executor thread.
        while (this.textureView.SurfaceTexture is null)
        {
            Java.Lang.Thread.Sleep(100);
        }

        var surfaceTexture = this.textureView.SurfaceTexture;
        // Sizing the preview buffer to the chosen resolution keeps the preview and the reader at
        // the same dimensions.
        surfaceTexture.SetDefaultBufferSize(videoResolution.Width, videoResolution.Height);
        this.previewBuilder = this.cameraDevice.CreateCaptureRequest(CameraTemplate.Preview);
        var outputSurfaces = new List<OutputConfiguration>();
        this.previewSurface = new Surface(surfaceTexture);
        outputSurfaces.Add(new OutputConfiguration(previewSurface));

        //Don't forget to add preview as target to form request builder
        this.previewBuilder.AddTarget(previewSurface);
        //set target fps
        this.previewBuilder.Set(CaptureRequest.ControlAeTargetFpsRange, fpsRange);

        // The reader is a second target of the same request, so each repeating capture fills both
        // the preview and a YUV_420_888 reader image.
        this.imageReader =
            ImageReader.NewInstance(videoResolution.Width, videoResolution.Height, ImageFormatType.Yuv420888,
                IMAGE_READER_BUFFER_COUNTS);

        this.backgroundThread = new HandlerThread("CameraBackground");
        this.backgroundThread.Start();
        this.backgroundHandler = new Handler(backgroundThread.Looper);
        this.frameListener = new ImageAnalyser(this.VirtualView);
        // The listener receives the VirtualView and is called on backgroundHandler's looper.
        this.imageReader.SetOnImageAvailableListener(frameListener, backgroundHandler);

        outputSurfaces.Add(new OutputConfiguration(imageReader.Surface));
        this.previewBuilder.AddTarget(imageReader.Surface);



        this.sessionCallback = new PreviewCaptureStateCallback(this);
        // The session callbacks use the same executor; the setup continues in OnConfigured.
        var sessionConfig = new SessionConfiguration((int)SessionType.Regular, outputSurfaces, executorService, sessionCallback);
        this.cameraDevice.CreateCaptureSession(sessionConfig);

    }

    private void UpdatePreview()
    {
        // OnDisconnected or OnError may have cleared the device before the session was configured.
        if (this.cameraDevice is null)
        {
            return;
        }

        try
        {
            // Update
            previewBuilder.Set(CaptureRequest.ControlMode, Java.Lang.Integer.ValueOf((int)ControlMode.Auto));
            // Finally, we start displaying the camera preview.
            previewSession.SetRepeatingRequest(previewBuilder.Build(), null, null);
        }
        catch (CameraAccessException ex)
        {
            LogDebug("Error while updating preview: " + ex.Message + "\n\n" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Stores the configured session on the handler and starts the repeating request; on failure it
    /// only logs, which leaves previewSession null.
    /// </summary>
    private class PreviewCaptureStateCallback : CameraCaptureSession.StateCallback
    {
        private readonly AndroidNativeCameraViewHandler _cameraViewHandler;

        public PreviewCaptureStateCallback(AndroidNativeCameraViewHandler cameraViewHandler)
        {
            _cameraViewHandler = cameraViewHandler;
        }

        public override void OnConfigured(CameraCaptureSession session)
        {
            this._cameraViewHandler.previewSession = session;
            this._cameraViewHandler.UpdatePreview();
        }

        public override void OnConfigureFailed(CameraCaptureSession session)
        {
            AndroidNativeCameraViewHandler.LogDebug("Failed to configure CameraCaptureSession");
        }
    }

    private void StartCamera()
    {
        LogDebug("Starting camera...");

        if (this.initiated)
        {
            // A second start while running closes everything first, so the camera is opened fresh
            // each time.
            if (this.running)
            {
                this.StopCamera();
            }

            try
            {
                // Opening is asynchronous: the device arrives in CameraStateCallback.OnOpened,
                // which then starts the preview. running is set before the request, not when the
                // device opens, so OnOpened can tell a device that arrives after a stop.
                this.running = true;
                this.cameraManager.OpenCamera(cameraInfo.DeviceId, this.executorService, this.stateListener);
            }
            catch (Exception)
            {
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// Tears down in this order: the reader and its thread, then the session, then the device, then
    /// the surface. Each group has its own try, so a failure in one group does not skip the later
    /// ones.
    /// </summary>
    private void StopCamera()
    {
        LogDebug("Stopping camera...");

        if (!this.initiated)
        {
            return;
        }

        try
        {
            // Detaching the listener first means no frame callback is queued while the reader
            // closes.
            this.imageReader?.SetOnImageAvailableListener(null,null);
            // Close frees the reader's image buffers; Dispose only drops the managed peer.
            this.imageReader?.Close();
            this.imageReader?.Dispose();
            this.imageReader = null;

            this.backgroundThread?.QuitSafely();
            // QuitSafely lets messages that are already due finish; Join then blocks until the
            // thread has ended.
            this.backgroundThread?.Join();

            this.backgroundThread = null;
            this.backgroundHandler = null;
        }
        catch
        {
            // ignored
        }

        try
        {
            // The repeating request stops before the device is closed below.
            this.previewSession?.StopRepeating();
            this.previewSession?.Dispose();
        }
        catch
        {
            // ignored
        }

        try
        {
            this.cameraDevice?.Close();
            this.cameraDevice?.Dispose();
        }
        catch
        {
            // ignored
        }

        // The preview surface goes once the session and the device that drew on it are closed.
        this.previewSurface?.Release();
        this.previewSurface = null;

        this.previewSession = null;
        this.cameraDevice = null;
        this.previewBuilder = null;
        this.running = false;
    }

    /// <summary>
    /// Receives the opened device on the executor and hands it to StartPreview, or closes it on
    /// disconnect or error.
    /// </summary>
    private class CameraStateCallback : CameraDevice.StateCallback
    {
        private readonly AndroidNativeCameraViewHandler _cameraViewHandler;

        public CameraStateCallback(AndroidNativeCameraViewHandler cameraViewHandler)
        {
            _cameraViewHandler = cameraViewHandler;
        }

        public override void OnOpened(CameraDevice camera)
        {
            if (camera != null)
            {
                // A stop or disconnect ran while the camera was opening: nothing else will close
                // this device.
                if (!this._cameraViewHandler.running)
                {
                    camera.Close();
                    return;
                }
                this._cameraViewHandler.cameraDevice = camera;
                this._cameraViewHandler.StartPreview();
            }
        }

        public override void OnDisconnected(CameraDevice camera)
        {
            // Only the device field is cleared here; running stays true, so the next StartCamera
            // calls StopCamera first.
            camera.Close();
            this._cameraViewHandler.cameraDevice = null;
        }

        public override void OnError(CameraDevice camera, CameraError error)
        {
            LogDebug($"Error on CameraState: {error}");
            camera?.Close();
            this._cameraViewHandler.cameraDevice = null;
        }
    }

    private void Dispose()
    {
        try
        {
            if (this.running)
            {
                this.StopCamera();
            }

            // Shutdown lets tasks already queued finish but takes no new ones.
            this.executorService?.Shutdown();
            this.executorService?.Dispose();
            this.textureView?.Dispose();
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Given the list {1920x1080, 1280x720}, the result is 1280x720; given {1920x1080, 800x600}, it
    /// is 640x480.
    /// </summary>
    private static Size ChooseVideoResolution(IEnumerable<Size> choices)
    {
        var resolution = choices.FirstOrDefault(size =>
            size.Width == PREVIEW_TARGET_WIDTH && size.Height == PREVIEW_TARGET_HEIGHT) ?? new Size(PREVIEW_DEFAULT_WIDTH,PREVIEW_DEFAULT_HEIGHT);
        LogDebug($"Selected video resolution (w*h): {resolution.Width}*{resolution.Height}");
        return resolution;
    }

    private Range ChooseFPSRange(IEnumerable<Range> choices)
    {
        // Keeps ranges whose upper bound does not exceed RequestedFPS and takes the one with the
        // highest lower bound. With ranges [15,30], [30,30] and a request of 30, [30,30] is
        // picked. If no range qualifies, the one with the lowest upper bound is taken.
        var fpsRange = choices
            .Where(range => (int)range.Upper <= this.cameraView.RequestedFPS)
            .MaxBy(range => (int)range.Lower)
            ?? choices.MinBy(range => (int)range.Upper);
        // With an empty list, MinBy yields null, and this line throws; InitCameras catches that,
        // so initiated stays false.
        LogDebug($"Selected FPS range: [{fpsRange.Lower}, {fpsRange.Upper}]");
        return fpsRange;
    }


    private static readonly PropertyMapper<INativeCameraView, AndroidNativeCameraViewHandler> CameraViewMapper =
        new(ViewHandler.ViewMapper);

    private static readonly CommandMapper<INativeCameraView, AndroidNativeCameraViewHandler> CameraCommandMapper = new(
        ViewHandler.ViewCommandMapper);

    private static void LogDebug(string message)
    {
    }
}

public static class AndroidTaskHelper
{
    /// <summary>
    /// The listener completes the returned task once the Gms task finishes, so callers can await
    /// it.
    /// </summary>
    internal static Task<Java.Lang.Object> ToAwaitableTask(global::Android.Gms.Tasks.Task task)
    {
        var taskCompletionSource = new TaskCompletionSource<Java.Lang.Object>();

        // Create an instance of the listener
        var completeListener = new TaskCompleteListener(taskCompletionSource);

        // Add the listener to the task
        task.AddOnCompleteListener(completeListener);

        // Return the Task for awaiting
        return taskCompletionSource.Task;
    }
}

internal class TaskCompleteListener : Java.Lang.Object, global::Android.Gms.Tasks.IOnCompleteListener
{
    private readonly TaskCompletionSource<Java.Lang.Object> _taskCompletionSource;

    public TaskCompleteListener(TaskCompletionSource<Java.Lang.Object> tcs)
    {
        _taskCompletionSource = tcs;
    }

    public void OnComplete(global::Android.Gms.Tasks.Task task)
    {
        // Cancellation is checked first because a canceled task is not successful and would
        // otherwise reach the exception branch.
        if (task.IsCanceled)
        {
            _taskCompletionSource.SetCanceled();
        }
        else if (task.IsSuccessful)
        {
            _taskCompletionSource.SetResult(task.Result);
        }
        else
        {
            _taskCompletionSource.SetException(task.Exception);
        }
    }
}

/// <summary>
/// Filled by GetBackCamera; both sequences are lazy views over Java data.
/// </summary>
public class CameraInfo
{
    public string DeviceId { get; internal set; }

    public IEnumerable<Size> AvailableResolutions { get; internal set; }
    public IEnumerable<Range> AvailableFPSRanges { get; internal set; }

    public override string ToString()
    {
        // FPS ranges print as lower x upper, so [15,30] becomes "15x30".
        return "Back camera:\nAvailableResolutions: " + string.Join(", ", this.AvailableResolutions.Select(size=>$"{size.Width}x{size.Height}"))
            + "\nAvailableFPS:" + string.Join(", ", this.AvailableFPSRanges.Select(fps=>$"{fps.Lower}x{fps.Upper}"));
    }
}
