/*
 * Handler type that takes one VideoViewerEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.VideoViewer
{
    public delegate void VideoViewerEventHandler(VideoViewerEventArg arg);
}
