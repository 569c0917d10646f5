// The namespace of generated code, which files name in a using and take nothing from.
namespace Generated.Code { }
