/*
 * Resolves services for converters by passing each requested type straight to the container
 * provider given at construction, with no caching or fallback of its own.
 */
using System;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class ConverterContext : IConverterContext
{
  private readonly IContainerProvider m_containerProvider;

  public ConverterContext(IContainerProvider containerProvider)
  {
    m_containerProvider = containerProvider;
  }

  public object GetService(Type serviceType)
  {
    return m_containerProvider.Resolve(serviceType);
  }
}
