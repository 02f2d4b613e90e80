/*
 * Tracks process-wide busy state in a static list of job ids, where IsBusy is true while the list
 * is non-empty. A JobsScope instance adds its id on construction and removes it on Dispose, so a
 * using block marks a job as active for its duration. StartJob and StopJob do the same by hand.
 * Each add or remove raises the static PropertyChanged event with a null sender and the name
 * "IsBusy".
 */
namespace ALVETRA.Xamarin.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;

    public class JobsScope : IDisposable
    {
        private string _jobId;
        private static readonly List<string> _jobsList = new List<string>();

        public static event PropertyChangedEventHandler PropertyChanged;

        public JobsScope(string jobId)
        {
            _jobId = jobId;
            StartJob(jobId);
        }

        public static JobsScope BeginJob(string jobId)
        {
            return new JobsScope(jobId);
        }

        public static void StartJob(string jobId)
        {
            // Duplicates are kept, so an id started twice stays active until it has been stopped
            // twice.
            _jobsList.Add(jobId);
            RaisePropertyChanged(() => JobsScope.IsBusy);
        }

        public static void StopJob(string jobId)
        {
            if (_jobsList.Contains(jobId))
            {
                _jobsList.Remove(jobId);
            }

            // The event is raised even when the id was not in the list.
            RaisePropertyChanged(() => JobsScope.IsBusy);
        }

        public static bool IsBusy
        {
            get
            {
                return _jobsList.Count != 0;
            }
        }

        public static bool IsJobActive(string jobId)
        {
            return _jobsList.Contains(jobId);
        }

        /// <summary>
        /// The explicit implementation can be called only through IDisposable, for example by a
        /// using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            JobsScope.StopJob(_jobId);
        }

        #region MvxNotifyPropertyChanged
        public static void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The member name is taken from the lambda body, so () => JobsScope.IsBusy yields
            // "IsBusy".
            var memberExpression = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
            if (PropertyChanged != null)
                PropertyChanged(null, new PropertyChangedEventArgs(memberExpression.Member.Name));
        }
        #endregion
    }
}
