/*
 * Runs a script against a typed context and reports results and log text through two string
 * callbacks.
 */
using System;
using Almevan.Shared.Entity.JavascriptEngine;

namespace Almevan.Shared.Service
{
  public interface IJavascriptEngineService<TContext>
  {
    void Execute(string script, TContext context, Action<string> callback, Action<string> log);
  }
}
