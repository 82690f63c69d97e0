/*
 * Holds one T per closed generic type, created once by the static constructor, which the runtime
 * runs before Instance is first read.
 */
namespace Unique {
  /// <summary>
  /// 单例类模板
  /// 1、线程安全
  /// 2、支持类继承
  /// </summary>
  public class Singleton<T> where T : new() {

    protected Singleton() {}
    static Singleton() {

      instance = (null != default(T)) ? default(T) : new T() ;
    }

    public static T Instance {
      get { 
        return instance; 
      }
    }

    protected static T instance;
  }

}
