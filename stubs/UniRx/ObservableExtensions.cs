// Stand-in for UniRx.ObservableExtensions (UniRx library): Subscribe with a plain callback.
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new CallbackObserver<T>(onNext));
        }

        private class CallbackObserver<T> : IObserver<T>
        {
            private readonly Action<T> onNext;

            public CallbackObserver(Action<T> onNext)
            {
                this.onNext = onNext;
            }

            public void OnNext(T value)
            {
                onNext(value);
            }

            public void OnError(Exception error)
            {
                throw error;
            }

            public void OnCompleted()
            {
            }
        }
    }
}
