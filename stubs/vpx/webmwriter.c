/*
 * Stand-in for the maker's native libvpxcpp.dylib, which cannot be had.
 * It exports only the three WebM writer entry points that
 * 002_Common/src/Vpx/VpxNative.cs declares (WebMWriterCreate,
 * WebMWriterAddFrame, WebMWriterDestroy); nothing calls the encoder/decoder
 * entry points, so they are not provided.
 *
 * The muxing is done by FFmpeg's libavformat (webm muxer) with one VP8 video
 * stream. Frame timestamps are taken as pts in the frame-rate time base
 * (1/frameRate), as with libvpx's encoder output, and rescaled to the
 * stream's time base.
 *
 * Build with build.sh; the output must be named libvpxcpp.dylib.
 */
#include <stdlib.h>
#include <string.h>
#include <libavformat/avformat.h>
#include <libavcodec/avcodec.h>
#include <libavutil/mathematics.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct WebMWriter {
    AVFormatContext *fmt;
    AVStream *stream;
    AVRational frame_tb; /* 1 / frameRate */
} WebMWriter;

static void writer_free(WebMWriter *w)
{
    if (!w)
        return;
    if (w->fmt) {
        if (w->fmt->pb)
            avio_closep(&w->fmt->pb);
        avformat_free_context(w->fmt);
    }
    free(w);
}

EXPORT void *WebMWriterCreate(const char *fileName, int width, int height, int frameRate, int bitrate)
{
    WebMWriter *w;

    if (!fileName || width <= 0 || height <= 0 || frameRate <= 0)
        return NULL;

    w = calloc(1, sizeof(*w));
    if (!w)
        return NULL;
    w->frame_tb = (AVRational){ 1, frameRate };

    if (avformat_alloc_output_context2(&w->fmt, NULL, "webm", fileName) < 0 || !w->fmt)
        goto fail;

    w->stream = avformat_new_stream(w->fmt, NULL);
    if (!w->stream)
        goto fail;
    w->stream->time_base = w->frame_tb;
    w->stream->avg_frame_rate = (AVRational){ frameRate, 1 };
    w->stream->codecpar->codec_type = AVMEDIA_TYPE_VIDEO;
    w->stream->codecpar->codec_id = AV_CODEC_ID_VP8;
    w->stream->codecpar->width = width;
    w->stream->codecpar->height = height;
    w->stream->codecpar->bit_rate = bitrate;

    if (avio_open(&w->fmt->pb, fileName, AVIO_FLAG_WRITE) < 0)
        goto fail;
    if (avformat_write_header(w->fmt, NULL) < 0)
        goto fail;

    return w;

fail:
    writer_free(w);
    return NULL;
}

EXPORT void WebMWriterAddFrame(void *writer, const unsigned char *data, int length, int isKeyFrame, long long timestamp)
{
    WebMWriter *w = writer;
    AVPacket *pkt;

    if (!w || !data || length <= 0)
        return;

    pkt = av_packet_alloc();
    if (!pkt)
        return;
    if (av_new_packet(pkt, length) == 0) {
        memcpy(pkt->data, data, (size_t)length);
        pkt->stream_index = w->stream->index;
        pkt->pts = pkt->dts = av_rescale_q(timestamp, w->frame_tb, w->stream->time_base);
        pkt->duration = av_rescale_q(1, w->frame_tb, w->stream->time_base);
        if (isKeyFrame)
            pkt->flags |= AV_PKT_FLAG_KEY;
        av_interleaved_write_frame(w->fmt, pkt);
    }
    av_packet_free(&pkt);
}

EXPORT void WebMWriterDestroy(void *writer)
{
    WebMWriter *w = writer;

    if (!w)
        return;
    av_write_trailer(w->fmt);
    writer_free(w);
}
