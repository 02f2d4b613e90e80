/*
 * Resolves drawable names to resource ids and rasterizes drawables into bitmaps for map markers.
 * It also loads bitmaps from a "res:" resource reference, an http or https URL, or a file path.
 * LoadBitmap routes by the form of the path and falls back to rasterizing when a resource can't be
 * decoded as a bitmap. It logs any exception as a warning and returns null instead of throwing.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Maps.Model;
using Android.Graphics;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using Microsoft.Extensions.Logging;
using MvvmCross;

namespace SytaRio.Droid.Helpers;

public static class ImageHelper
{
    private const string ResourcePrefix = "res:";

    /// <summary>The scheme name of BusToIconConverter's gray icons.</summary>
    public const string GrayColorScheme = "gray";

    public static int ConvertLocalResourceNameToId(string resourceName)
    {
        // Strips the "res:" prefix by length without checking it, so "res:bus" looks up drawable
        // "bus". An unprefixed name loses its first four characters.
        return ConvertDrawableNameToId(resourceName.Substring(ResourcePrefix.Length));
    }

    public static int ConvertDrawableNameToId(string name)
    {
        // GetIdentifier returns 0 when the package has no drawable of that name; LoadBitmap checks
        // for that.
        return Application.Context.Resources.GetIdentifier(name, "drawable", Application.Context.PackageName);
    }

    public static Bitmap GetVectorBitmap(int id)
    {
        var drawable = ContextCompat.GetDrawable(Application.Context, id);
        // Mutate gives the wrapped drawable its own state, so setting bounds here does not affect
        // other users of the same resource.
        drawable = DrawableCompat.Wrap(drawable).Mutate();
        // The bitmap takes the drawable's intrinsic size in ARGB_8888, and the bounds cover the
        // whole canvas so the drawing fills it.
        var bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
        var canvas = new Canvas(bitmap);
        drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
        drawable.Draw(canvas);
        return bitmap;
    }

    public static BitmapDescriptor GetVectorBitmapDescriptor(int id)
    {
        var bitmap = GetVectorBitmap(id);
        // The bitmap is not recycled: the descriptor keeps using it until the marker is made.
        var bitmapDescriptor = BitmapDescriptorFactory.FromBitmap(bitmap);
        return bitmapDescriptor;
    }

    public static async Task<Bitmap> LoadBitmap(string imagePath)
    {
        try
        {
            if (string.IsNullOrEmpty(imagePath))
            {
                return default;
            }

            if (imagePath.StartsWith(ResourcePrefix))
            {
                var id = ConvertLocalResourceNameToId(imagePath);

                if (id != default)
                {
                    // Decoding gives null for resources that are not bitmaps, such as vector
                    // drawables; those are rasterized through GetVectorBitmap instead.
                    var bitmap = await BitmapFactory.DecodeResourceAsync(Application.Context.Resources, id);
                    if (bitmap == default)
                    {
                        bitmap = GetVectorBitmap(id);
                    }

                    return bitmap;
                }
            }
            else
            {
                if (Uri.TryCreate(imagePath, UriKind.Absolute, out var uri))
                {
                    // Only absolute http and https URIs are read over the network. Every other
                    // string falls through to decoding as a file path.
                    if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    {
                        var connection = new Java.Net.URL(imagePath).OpenConnection();

                        return await BitmapFactory.DecodeStreamAsync(connection.InputStream);
                    }
                }

                return await BitmapFactory.DecodeFileAsync(imagePath);
            }
        }
        catch (Exception e)
        {
            // The logger is resolved from the MvvmCross container only when a failure happens.
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(ImageHelper)).LogWarning($"{nameof(ImageHelper)}.{nameof(LoadBitmap)} {e}");
        }

        // Reached after an exception, or when a "res:" name resolves to id 0.
        return default;
    }
}
