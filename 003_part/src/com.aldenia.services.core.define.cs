// The namespace com.aldenia.services.core.define, which ScoreCountPanel names in its using lines.
// The types that file uses are declared in the global namespace, so it holds none of its own.
namespace com.aldenia.services.core.define
{
}
