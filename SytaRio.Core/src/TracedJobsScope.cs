using System;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services;

namespace SytaRio.Core
{
    /// <summary>
    /// A JobsScope job that logs how long it ran. A scope made by Create() runs no job and only
    /// groups the jobs started under it; it stays active until disposed.
    /// </summary>
    public class TracedJobsScope : IDisposable
    {
        private readonly string _jobKey;
        private readonly TracedJobsScope _parent;
        private readonly MeasureAndWriteToTrace _measure;

        private TracedJobsScope()
        {
            IsActive = true;
        }

        public TracedJobsScope(string jobKey)
            : this(null, jobKey)
        {
        }

        public TracedJobsScope(TracedJobsScope parent, string jobKey)
        {
            _parent = parent;
            _jobKey = jobKey;
            IsActive = true;
            _measure = new MeasureAndWriteToTrace(string.Format("Job [{0}]", jobKey));
            JobsScope.StartJob(jobKey);
        }

        /// <summary>
        /// True until this scope and, for a nested one, its parent are disposed.
        /// </summary>
        public bool IsActive
        {
            get => _isActive && (_parent == null || _parent.IsActive);
            private set => _isActive = value;
        }
        private bool _isActive;

        public static TracedJobsScope Create()
        {
            return new TracedJobsScope();
        }

        public async Task<T> Execute<T>(Func<Task<T>> action)
        {
            return await action();
        }

        public void Dispose()
        {
            if (!_isActive)
            {
                return;
            }

            _isActive = false;
            if (_jobKey == null)
            {
                return;
            }

            JobsScope.StopJob(_jobKey);
            _measure.Dispose();
        }
    }
}
