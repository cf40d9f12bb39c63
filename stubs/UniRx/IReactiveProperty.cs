// Stand-in for UniRx.IReactiveProperty<T> (UniRx library): a value that tells its subscribers when it
// changes.
using System;

namespace UniRx
{
    public interface IReactiveProperty<T> : IObservable<T>
    {
        T Value { get; set; }
    }
}
