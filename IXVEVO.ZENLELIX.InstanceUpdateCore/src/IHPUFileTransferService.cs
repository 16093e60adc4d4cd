/*
 * Interface over the download-content operation; Initialize receives the service URL.
 */
using System;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public interface IHPUFileTransferService : IDisposable
    {
        void Initialize(string url);

        HPUFileTransferService.DownloadContent GetDownloadContent(string ContentIds, int LanguageId);
    }
}
