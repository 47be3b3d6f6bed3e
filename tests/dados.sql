-- k: a município's last digit, y: the year less 2018, j: a crop's last digit, s: a station's.
INSERT INTO local VALUES (1100001, 'Alfa', 11001, 'Micro A', 1101, 'Meso A', 11, 'Estado Um', 1, 'Norte', 100),
    (1100002, 'Beta', 11001, 'Micro A', 1101, 'Meso A', 11, 'Estado Um', 1, 'Norte', 200),
    (1100003, 'Gama', 11002, 'Micro B', 1101, 'Meso A', 11, 'Estado Um', 1, 'Norte', 300),
    (2100004, 'Delta', 21001, 'Micro C', 2101, 'Meso C', 21, 'Estado Dois', 2, 'Nordeste', 400);
CREATE TEMP VIEW m AS SELECT geocodigo_municipio g, geocodigo_municipio % 10 k, ano, ano - 2018 y FROM local, generate_series(2019, 2021) ano;
INSERT INTO cultura_agricola SELECT ('00000000-0000-0000-0000-00000000000' || j)::uuid, nome, tipo FROM (VALUES (1, 'Soja', 0), (2, 'Milho', 0), (3, 'Cafe', 1)) c(j, nome, tipo);
INSERT INTO producao_agricultura SELECT m.g, ano, ('00000000-0000-0000-0000-00000000000' || j)::uuid, 10 * k * j * y, 20 * k * j * y, k * j * y, k * j, y
FROM m JOIN (VALUES (1100001, 1), (1100002, 1), (1100003, 1), (2100004, 1), (1100001, 2), (2100004, 3)) p(g, j) ON m.g = p.g;
INSERT INTO producao_pecuaria SELECT g, ano, 1000 * k * y, k FROM m;
INSERT INTO manejo SELECT g, ano, 10 * k * y * y, 5 * k * y, 100 * k - 10 * k * y * y, k FROM m;
INSERT INTO indice_vulnerabilidade_social SELECT g, ano, k / 10.0 + y / 100.0, k / 10.0, y / 10.0, 0.5 FROM m WHERE ano > 2019;
INSERT INTO estacao SELECT ('00000000-0000-0000-0000-0000000000a' || s)::uuid, 'Estacao ' || nome, 100 * s, g, solo
FROM (VALUES (1, 'Alfa', 1100001, 'Latossolo'), (2, 'Gama', 1100003, 'Argissolo'), (3, 'Delta', 2100004, 'Neossolo')) e(s, nome, g, solo);
INSERT INTO clima SELECT ('00000000-0000-0000-0000-0000000000a' || s)::uuid, mes, 20 + s + mes, 100 * s * mes, 10 * mes, 50 - mes, 8 * mes,
    (mes - 2) * s, mes, s FROM generate_series(1, 3) s, generate_series(1, 3) mes;
